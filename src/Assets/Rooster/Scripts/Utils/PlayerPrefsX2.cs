/*
 * Saves and loads the fields of one object as separate PlayerPrefs entries, one entry per field,
 * chosen by comparing each field's exact type against a fixed list of supported types. SetObject
 * walks the fields of the value's runtime type and writes each one; GetObject walks the fields of
 * T, builds a fresh instance and fills it from the same keys. Both methods build each key with the
 * same four-part pattern, so a load only finds what a save wrote when the name and the type match.
 * Scalars go to PlayerPrefs directly, while long, vector, quaternion, color and array or list
 * values go through the PlayerPrefsX helpers, with lists stored as arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Linq;
using Rooster;

namespace Assets.Rooster.Scripts.Utils
{
    public class PlayerPrefsX2 
    {
        /// <summary>
        /// Builds a new T and overwrites each supported field with the stored value for its key;
        /// exceptions from PlayerPrefsX or from SetValue are not caught here and reach the caller.
        /// </summary>
        public static T GetObject<T>(string key, T defaultValue) where  T : new()
        {
            var type = typeof(T);
            // Only fields declared on T itself are visited, so fields inherited from a base class
            // are neither loaded nor reset; static fields are included, and setting one changes it
            // for every instance of T.
            FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            // For a class T, default is null and new T() runs; for a struct T, default is already
            // a zeroed value, so the constructor is skipped. A struct is filled in one box and
            // unboxed at the end, so SetValue writes into the value that is returned.
            object obj = default(T);
            if (obj == null)
            {
                obj = new T();
            }

            foreach (var field in fields)
            {
                var name = field.Name;
                // Key layout is name, full type name, member kind and field name, e.g. key "save",
                // type Game.Player and field score give "save-Game.Player-Field-score"; renaming
                // the field, the type or its namespace orphans the stored value.
                string fieldKey = string.Format("{0}-{1}-{2}-{3}", key, type, field.MemberType, name);

                // Types must match exactly, so a field declared as a subclass, an interface or a
                // nullable of one of these types falls through to the error branch.
                if (field.FieldType == typeof(int))
                {
                    // When the key is absent, PlayerPrefs returns its built-in default instead of
                    // failing, so missing entries quietly load as zero-like values.
                    var value = PlayerPrefs.GetInt(fieldKey);

                    Debug.Log(value);

                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(float))
                {
                    var value = PlayerPrefs.GetFloat(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(string))
                {
                    var value = PlayerPrefs.GetString(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(long))
                {
                    var value = PlayerPrefsX.GetLong(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Vector2))
                {
                    var value = PlayerPrefsX.GetVector2(fieldKey, Vector2.zero);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Vector3))
                {
                    var value = PlayerPrefsX.GetVector3(fieldKey, Vector3.zero);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Quaternion))
                {
                    var value = PlayerPrefsX.GetQuaternion(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Color))
                {
                    var value = PlayerPrefsX.GetColor(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(int[]))
                {
                    var value = PlayerPrefsX.GetIntArray(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(float[]))
                {
                    var value = PlayerPrefsX.GetFloatArray(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(string[]))
                {
                    var value = PlayerPrefsX.GetStringArray(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Quaternion[]))
                {
                    var value = PlayerPrefsX.GetQuaternionArray(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(Color[]))
                {
                    var value = PlayerPrefsX.GetColorArray(fieldKey);
                    field.SetValue(obj, value);
                }
                else if (field.FieldType == typeof(List<int>))
                {
                    // Lists are stored as plain arrays by SetObject, so the array is read back and
                    // copied into a new List<int>, replacing whatever list the constructor
                    // created.
                    var value = PlayerPrefsX.GetIntArray(fieldKey);
                    field.SetValue(obj, value.ToList());
                }
                else if (field.FieldType == typeof(List<float>))
                {
                    var value = PlayerPrefsX.GetFloatArray(fieldKey);
                    field.SetValue(obj, value.ToList());
                }
                else if (field.FieldType == typeof(List<string>))
                {
                    var value = PlayerPrefsX.GetStringArray(fieldKey);
                    // OfType<string> drops any null elements, so the list holds only the non-null
                    // strings read back.
                    field.SetValue(obj, value.OfType<string>().ToList());
                }
                else if (field.FieldType == typeof(List<Quaternion>))
                {
                    var value = PlayerPrefsX.GetQuaternionArray(fieldKey);
                    field.SetValue(obj, value.ToList());
                }
                else if (field.FieldType == typeof(List<Color>))
                {
                    var value = PlayerPrefsX.GetColorArray(fieldKey);
                    field.SetValue(obj, value.ToList());
                }
                else
                {
                    // The field keeps the value the constructor or default initialisation gave it;
                    // the loop then continues with the next field.
                    Debug.LogError("Un known type.");
                }
            }

            if (obj != null)
            {
                return (T)obj;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Writes every supported field of value under its own key and returns true when the whole
        /// loop finishes, false when any step throws; value must not be null because its runtime
        /// type is read before the try block.
        /// </summary>
        public static bool SetObject(string name, object value)
        {
            var type = value.GetType();
            // Uses the runtime type rather than a declared type, so an object saved as a derived
            // class must be loaded with GetObject of that same derived type for the keys to match.
            FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            try
            {
                foreach (var field in fields)
                {
                    var fieldName = field.Name;
                    // Same key pattern as in GetObject; both sides must build the key the same way
                    // for a round trip to work.
                    string fieldKey = string.Format("{0}-{1}-{2}-{3}", name, type, field.MemberType, fieldName);
                    if (field.FieldType == typeof(int))
                    {
                        var d = (int) field.GetValue(value);
                        PlayerPrefs.SetInt(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(float))
                    {
                        var d = (float) field.GetValue(value);
                        PlayerPrefs.SetFloat(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(string))
                    {
                        // A null string field is passed on to SetString unchanged.
                        var d = (string) field.GetValue(value);
                        PlayerPrefs.SetString(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(long))
                    {
                        var d = (long) field.GetValue(value);
                        PlayerPrefsX.SetLong(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Vector2))
                    {
                        var d = (Vector2) field.GetValue(value);
                        PlayerPrefsX.SetVector2(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Vector3))
                    {
                        var d = (Vector3) field.GetValue(value);
                        PlayerPrefsX.SetVector3(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Quaternion))
                    {
                        var d = (Quaternion) field.GetValue(value);
                        PlayerPrefsX.SetQuaternion(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Color))
                    {
                        var d = (Color) field.GetValue(value);
                        PlayerPrefsX.SetColor(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(int[]))
                    {
                        int[] d = (int[]) field.GetValue(value);
                        PlayerPrefsX.SetIntArray(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(float[]))
                    {
                        float[] d = (float[]) field.GetValue(value);
                        PlayerPrefsX.SetFloatArray(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(string[]))
                    {
                        string[] d = (string[]) field.GetValue(value);
                        PlayerPrefsX.SetStringArray(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Quaternion[]))
                    {
                        Quaternion[] d = (Quaternion[]) field.GetValue(value);
                        PlayerPrefsX.SetQuaternionArray(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(Color[]))
                    {
                        Color[] d = (Color[]) field.GetValue(value);
                        PlayerPrefsX.SetColorArray(fieldKey, d);
                    }
                    else if (field.FieldType == typeof(List<int>))
                    {
                        List<int> d = (List<int>) field.GetValue(value);
                        // A null list field makes ToArray throw, which the catch below turns into
                        // a false result.
                        PlayerPrefsX.SetIntArray(fieldKey, d.ToArray());
                    }
                    else if (field.FieldType == typeof(List<float>))
                    {
                        List<float> d = (List<float>) field.GetValue(value);
                        PlayerPrefsX.SetFloatArray(fieldKey, d.ToArray());
                    }
                    else if (field.FieldType == typeof(List<string>))
                    {
                        List<string> d = (List<string>) field.GetValue(value);
                        PlayerPrefsX.SetStringArray(fieldKey, d.ToArray());
                    }
                    else if (field.FieldType == typeof(List<Quaternion>))
                    {
                        var d = (List<Quaternion>) field.GetValue(value);
                        PlayerPrefsX.SetQuaternionArray(fieldKey, d.ToArray());
                    }
                    else if (field.FieldType == typeof(List<Color>))
                    {
                        var d = (List<Color>) field.GetValue(value);
                        PlayerPrefsX.SetColorArray(fieldKey, d.ToArray());
                    }
                    else
                    {
                        // An unsupported field is logged and skipped; it does not make the method
                        // return false.
                        Debug.LogError("Un known type.");
                    }
                }
            }
            catch
            {
                // Fields written before the failing one stay stored, so a false result can leave a
                // partly updated save.
                return false;
            }
            return true;
        }
    }
}
