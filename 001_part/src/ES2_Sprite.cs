using System.ComponentModel;
using UnityEngine;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ES2_Sprite : ES2Type
    {
        public ES2_Sprite()
        {
            key = 31;
            type = typeof(Sprite);
        }

        public override object Read(ES2Reader reader)
        {

            return Sprite.Create(
                reader.Read<Texture2D>(),
                reader.Read<Rect>(),
                reader.Read<Vector2>(),
                reader.Read<float>()
            );

        }

        public override void Write(object data, ES2Writer writer)
        {
            var _object = (Sprite)data;
            writer.Write(_object.texture);
            writer.Write(_object.rect);
            float pivotX = (-_object.bounds.center.x / (_object.bounds.extents.x)) / 2 + 0.5f;
            float pivotY = (-_object.bounds.center.y / (_object.bounds.extents.y)) / 2 + 0.5f;

            writer.Write(new Vector2(pivotX, pivotY));
            writer.Write((float)_object.textureRect.width / _object.bounds.size.x);
        }
    }
