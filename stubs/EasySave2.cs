// Stand-in for Easy Save 2 (the save plug-in): the type registry, a writer and a reader over a stream, and the
// ES2_* types that ES2Init registers. Only the types that ES2_Sprite writes (Texture2D, Rect, Vector2, float)
// read and write; the others are registered and never used by this game.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public abstract class ES2Type
{
	public byte key;
	public Type type;
	/// <summary>
	/// Types that do not override this throw NotSupportedException, so in this stub only float,
	/// Vector2, Rect and Texture2D can be written or read, while the plug-in's own types serialize
	/// their values.
	/// </summary>
	public virtual void Write(object data, ES2Writer writer) { throw new NotSupportedException(GetType().Name + " is not used by this game"); }
	public virtual object Read(ES2Reader reader) { throw new NotSupportedException(GetType().Name + " is not used by this game"); }
}

public static class ES2TypeManager
{
	/// <summary>
	/// Starts empty: writing or reading a type that has not been added throws KeyNotFoundException
	/// from the dictionary lookup.
	/// </summary>
	public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
}

public class ES2Writer
{
	public readonly BinaryWriter writer;
	public ES2Writer(Stream stream) { writer = new BinaryWriter(stream); }
	public void Write<T>(T param) { ES2TypeManager.types[typeof(T)].Write(param, this); }
}

public class ES2Reader
{
	public readonly BinaryReader reader;
	public ES2Reader(Stream stream) { reader = new BinaryReader(stream); }
	public T Read<T>() { return (T)ES2TypeManager.types[typeof(T)].Read(this); }
}

public sealed class ES2_float : ES2Type
{
	public ES2_float() { key = 8; type = typeof(float); }
	public override void Write(object data, ES2Writer writer) { writer.writer.Write((float)data); }
	public override object Read(ES2Reader reader) { return reader.reader.ReadSingle(); }
}

public sealed class ES2_Vector2 : ES2Type
{
	public ES2_Vector2() { key = 19; type = typeof(Vector2); }
	public override void Write(object data, ES2Writer writer) { var v = (Vector2)data; writer.Write(v.x); writer.Write(v.y); }
	public override object Read(ES2Reader reader) { return new Vector2(reader.Read<float>(), reader.Read<float>()); }
}

public sealed class ES2_Rect : ES2Type
{
	public ES2_Rect() { key = 23; type = typeof(Rect); }
	public override void Write(object data, ES2Writer writer) { var r = (Rect)data; writer.Write(r.x); writer.Write(r.y); writer.Write(r.width); writer.Write(r.height); }
	public override object Read(ES2Reader reader) { return new Rect(reader.Read<float>(), reader.Read<float>(), reader.Read<float>(), reader.Read<float>()); }
}

public sealed class ES2_Texture2D : ES2Type
{
	public ES2_Texture2D() { key = 22; type = typeof(Texture2D); }
	public override void Write(object data, ES2Writer writer)
	{
		var t = (Texture2D)data;
		writer.writer.Write(t.width);
		writer.writer.Write(t.height);
		foreach (Color32 c in t.GetPixels32()) writer.writer.Write(new[] { c.r, c.g, c.b, c.a });
	}
	public override object Read(ES2Reader reader)
	{
		var t = new Texture2D(reader.reader.ReadInt32(), reader.reader.ReadInt32());
		var pixels = new Color32[t.width * t.height];
		for (int i = 0; i < pixels.Length; i++) { byte[] b = reader.reader.ReadBytes(4); pixels[i] = new Color32(b[0], b[1], b[2], b[3]); }
		t.SetPixels32(pixels);
		return t;
	}
}
/// <summary>
/// Registered only for its key and type, like every one-line class below, so Write and Read throw.
/// </summary>
public sealed class ES2_Vector3 : ES2Type { public ES2_Vector3() { key = 40; type = typeof(Vector3); } }
public sealed class ES2_Vector4 : ES2Type { public ES2_Vector4() { key = 41; type = typeof(Vector4); } }
public sealed class ES2_Quaternion : ES2Type { public ES2_Quaternion() { key = 42; type = typeof(Quaternion); } }
public sealed class ES2_Mesh : ES2Type { public ES2_Mesh() { key = 43; type = typeof(Mesh); } }
public sealed class ES2_Color : ES2Type { public ES2_Color() { key = 44; type = typeof(Color); } }
public sealed class ES2_AudioClip : ES2Type { public ES2_AudioClip() { key = 45; type = typeof(AudioClip); } }
public sealed class ES2_Color32 : ES2Type { public ES2_Color32() { key = 46; type = typeof(Color32); } }
public sealed class ES2_Material : ES2Type { public ES2_Material() { key = 47; type = typeof(Material); } }
public sealed class ES2_Bounds : ES2Type { public ES2_Bounds() { key = 48; type = typeof(Bounds); } }
public sealed class ES2_Transform : ES2Type { public ES2_Transform() { key = 49; type = typeof(Transform); } }
public sealed class ES2_BoxCollider : ES2Type { public ES2_BoxCollider() { key = 50; type = typeof(BoxCollider); } }
public sealed class ES2_CapsuleCollider : ES2Type { public ES2_CapsuleCollider() { key = 51; type = typeof(CapsuleCollider); } }
public sealed class ES2_SphereCollider : ES2Type { public ES2_SphereCollider() { key = 52; type = typeof(SphereCollider); } }
public sealed class ES2_MeshCollider : ES2Type { public ES2_MeshCollider() { key = 53; type = typeof(MeshCollider); } }
public sealed class ES2_bool : ES2Type { public ES2_bool() { key = 54; type = typeof(bool); } }
public sealed class ES2_byte : ES2Type { public ES2_byte() { key = 55; type = typeof(byte); } }
public sealed class ES2_char : ES2Type { public ES2_char() { key = 56; type = typeof(char); } }
public sealed class ES2_decimal : ES2Type { public ES2_decimal() { key = 57; type = typeof(decimal); } }
public sealed class ES2_double : ES2Type { public ES2_double() { key = 58; type = typeof(double); } }
public sealed class ES2_int : ES2Type { public ES2_int() { key = 59; type = typeof(int); } }
public sealed class ES2_long : ES2Type { public ES2_long() { key = 60; type = typeof(long); } }
public sealed class ES2_short : ES2Type { public ES2_short() { key = 61; type = typeof(short); } }
public sealed class ES2_string : ES2Type { public ES2_string() { key = 62; type = typeof(string); } }
public sealed class ES2_sbyte : ES2Type { public ES2_sbyte() { key = 63; type = typeof(sbyte); } }
public sealed class ES2_uint : ES2Type { public ES2_uint() { key = 64; type = typeof(uint); } }
public sealed class ES2_ulong : ES2Type { public ES2_ulong() { key = 65; type = typeof(ulong); } }
public sealed class ES2_ushort : ES2Type { public ES2_ushort() { key = 66; type = typeof(ushort); } }
