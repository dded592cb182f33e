// Stand-in for Unity's JsonUtility: reads JSON into the serialized fields (public or [SerializeField])
// of an object, nested [Serializable] classes and structs, lists and arrays; enums are numbers.
// Fields the JSON does not name keep their values; references to Unity objects are left alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json))
                Fill(doc.RootElement, objectToOverwrite);
        }

        static object Fill(JsonElement json, object target)
        {
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement v;
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && json.TryGetProperty(f.Name, out v) && !typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
                }
            return target;
        }

        static object Read(JsonElement v, Type type, object current)
        {
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.Null ? null : v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v.GetDouble(), type);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (var item in v.EnumerateArray())
                    list.Add(typeof(Object).IsAssignableFrom(elem) ? null : Read(item, elem, null));
                if (!type.IsArray) return list;
                var array = Array.CreateInstance(elem, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (v.ValueKind != JsonValueKind.Object) return current;
            // Any class or struct is filled here, whether or not it has [Serializable]. Unity's
            // serializer skips fields whose custom type lacks that attribute.
            return Fill(v, current ?? New(type));
        }

        static object New(Type type)
        {
            return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
