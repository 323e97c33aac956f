/*
 * Serializes a sprite as its texture, rect, normalized pivot and pixels per unit, then reads them
 * back in that same order to rebuild it with Sprite.Create.
 */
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
            var sprite = (Sprite)data;
            writer.Write(sprite.texture);
            writer.Write(sprite.rect);
            // The pivot is recovered from the bounds: a center of 0 gives 0.5, and a center equal
            // to the extent, e.g. center 1 with extent 1, gives -1/2 + 0.5 = 0.
            float pivotX = (-sprite.bounds.center.x / (sprite.bounds.extents.x)) / 2 + 0.5f;
            float pivotY = (-sprite.bounds.center.y / (sprite.bounds.extents.y)) / 2 + 0.5f;

            writer.Write(new Vector2(pivotX, pivotY));
            // Texture width in pixels over world width gives pixels per unit, e.g. 200 / 2 = 100.
            writer.Write(sprite.textureRect.width / sprite.bounds.size.x);
        }
    }
