// Stand-in for PlayerPrefsX: longs, vectors, colors and arrays kept in PlayerPrefs as JSON strings.
using System;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerPrefsX
{
    static void Put(string key, object value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
    }

    static T[] Get<T>(string key)
    {
        return JsonConvert.DeserializeObject<T[]>(PlayerPrefs.GetString(key, "[]")) ?? new T[0];
    }

    static float[] Floats(string key, params float[] def)
    {
        float[] f = Get<float>(key);
        return f.Length < def.Length ? def : f;
    }

    static float[] Of(Quaternion q)
    {
        return new[] { q.x, q.y, q.z, q.w };
    }

    static float[] Of(Color c)
    {
        return new[] { c.r, c.g, c.b, c.a };
    }

    static Quaternion ToQuaternion(float[] f)
    {
        return new Quaternion(f[0], f[1], f[2], f[3]);
    }

    static Color ToColor(float[] f)
    {
        return new Color(f[0], f[1], f[2], f[3]);
    }

    public static long GetLong(string key)
    {
        return JsonConvert.DeserializeObject<long>(PlayerPrefs.GetString(key, "0"));
    }

    public static void SetLong(string key, long value)
    {
        Put(key, value);
    }

    public static Vector2 GetVector2(string key, Vector2 def)
    {
        float[] f = Floats(key, def.x, def.y);
        return new Vector2(f[0], f[1]);
    }

    public static void SetVector2(string key, Vector2 value)
    {
        Put(key, new[] { value.x, value.y });
    }

    public static Vector3 GetVector3(string key, Vector3 def)
    {
        float[] f = Floats(key, def.x, def.y, def.z);
        return new Vector3(f[0], f[1], f[2]);
    }

    public static void SetVector3(string key, Vector3 value)
    {
        Put(key, new[] { value.x, value.y, value.z });
    }

    public static Quaternion GetQuaternion(string key)
    {
        return ToQuaternion(Floats(key, 0, 0, 0, 0));
    }

    public static void SetQuaternion(string key, Quaternion value)
    {
        Put(key, Of(value));
    }

    public static Color GetColor(string key)
    {
        return ToColor(Floats(key, 0, 0, 0, 0));
    }

    public static void SetColor(string key, Color value)
    {
        Put(key, Of(value));
    }

    public static int[] GetIntArray(string key)
    {
        return Get<int>(key);
    }

    public static void SetIntArray(string key, int[] value)
    {
        Put(key, value);
    }

    public static float[] GetFloatArray(string key)
    {
        return Get<float>(key);
    }

    public static void SetFloatArray(string key, float[] value)
    {
        Put(key, value);
    }

    public static string[] GetStringArray(string key)
    {
        return Get<string>(key);
    }

    public static void SetStringArray(string key, string[] value)
    {
        Put(key, value);
    }

    public static Quaternion[] GetQuaternionArray(string key)
    {
        return Array.ConvertAll(Get<float[]>(key), ToQuaternion);
    }

    public static void SetQuaternionArray(string key, Quaternion[] value)
    {
        Put(key, Array.ConvertAll(value, Of));
    }

    public static Color[] GetColorArray(string key)
    {
        return Array.ConvertAll(Get<float[]>(key), ToColor);
    }

    public static void SetColorArray(string key, Color[] value)
    {
        Put(key, Array.ConvertAll(value, Of));
    }
}
