// Stand-in for Unity's JsonUtility (engine stand-in): JSON of the fields Unity serializes (public or [SerializeField]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // Any type that can be created gets a fresh instance here, Component and MonoBehaviour
            // types included. Unity's FromJson builds only plain classes and structs, and throws
            // for types derived from UnityEngine.Object.
            object obj = Create(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
            {
                return;
            }
            JsonDocumentOptions options = new JsonDocumentOptions();
            options.AllowTrailingCommas = true;
            options.CommentHandling = JsonCommentHandling.Skip;
            using (JsonDocument doc = JsonDocument.Parse(json, options))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                Fill(objectToOverwrite, doc.RootElement);
            }
        }

        private static object Create(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Cloner.IsSerializable(f.FieldType, 0))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void Fill(object obj, JsonElement e)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                JsonElement v;
                if (!e.TryGetProperty(f.Name, out v))
                {
                    continue;
                }
                f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
            }
        }

        private static object Read(JsonElement v, Type type, object existing)
        {
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? "" : v.GetRawText();
            }
            if (type == typeof(bool))
            {
                return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            }
            if (type.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, v.GetString());
                }
                return Enum.ToObject(type, v.GetInt64());
            }
            if (type.IsPrimitive)
            {
                double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
                if (type == typeof(float))
                {
                    return (float)d;
                }
                if (type == typeof(double))
                {
                    return d;
                }
                if (type == typeof(long))
                {
                    return v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out long l) ? l : (long)d;
                }
                return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return existing;
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                if (v.ValueKind != JsonValueKind.Array)
                {
                    return Array.CreateInstance(et, 0);
                }
                Array a = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                {
                    a.SetValue(Read(item, et, null), i++);
                }
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                if (v.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in v.EnumerateArray())
                    {
                        list.Add(Read(item, et, null));
                    }
                }
                return list;
            }
            if (v.ValueKind != JsonValueKind.Object)
            {
                return existing ?? Create(type);
            }
            object o = existing ?? Create(type);
            Fill(o, v);
            return o;
        }
    }
}
