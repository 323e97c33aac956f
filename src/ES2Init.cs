/*
 * Registers a serializer for each supported value and Unity type when the component wakes, so
 * later save and load calls can look up how to write or read a given type. The table is built as a
 * local dictionary and then assigned to the type manager as a whole, replacing any earlier table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ES2Init : MonoBehaviour
{
    public void Awake()
    {
        // Dictionary.Add throws on a repeated key, so each type may appear only once, and a newly
        // supported type needs its serializer added here.
        var types = new Dictionary<System.Type, ES2Type>();
        types.Add(typeof(Vector2), new ES2_Vector2());
        types.Add(typeof(Vector3), new ES2_Vector3());
        types.Add(typeof(Vector4), new ES2_Vector4());
        types.Add(typeof(Texture2D), new ES2_Texture2D());
        types.Add(typeof(Quaternion), new ES2_Quaternion());
        types.Add(typeof(Mesh), new ES2_Mesh());
        types.Add(typeof(Color), new ES2_Color());
        types.Add(typeof(AudioClip), new ES2_AudioClip());
        types.Add(typeof(Color32), new ES2_Color32());
        types.Add(typeof(Material), new ES2_Material());
        types.Add(typeof(Rect), new ES2_Rect());
        types.Add(typeof(Bounds), new ES2_Bounds());
        types.Add(typeof(Transform), new ES2_Transform());
        types.Add(typeof(BoxCollider), new ES2_BoxCollider());
        types.Add(typeof(CapsuleCollider), new ES2_CapsuleCollider());
        types.Add(typeof(SphereCollider), new ES2_SphereCollider());
        types.Add(typeof(MeshCollider), new ES2_MeshCollider());
        types.Add(typeof(bool), new ES2_bool());
        types.Add(typeof(byte), new ES2_byte());
        types.Add(typeof(char), new ES2_char());
        types.Add(typeof(decimal), new ES2_decimal());
        types.Add(typeof(double), new ES2_double());
        types.Add(typeof(float), new ES2_float());
        types.Add(typeof(int), new ES2_int());
        types.Add(typeof(long), new ES2_long());
        types.Add(typeof(short), new ES2_short());
        types.Add(typeof(string), new ES2_string());
        types.Add(typeof(sbyte), new ES2_sbyte());
        types.Add(typeof(uint), new ES2_uint());
        types.Add(typeof(ulong), new ES2_ulong());
        types.Add(typeof(ushort), new ES2_ushort());
        types.Add(typeof(Sprite), new ES2_Sprite());
        // Assigning in Awake puts the table in place before the Start method of any object in the
        // same scene runs.
        ES2TypeManager.types = types;
    }
}
