// Stand-in for Unity's Instantiate: clones an object tree, copying serialized fields and pointing
// references inside the tree at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engineAsm = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot is null)
            {
                // A plain asset (e.g. a ScriptableObject): a fresh instance with its fields copied.
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = Build(srcRoot, map, false);
            foreach (var pair in map)
            {
                if (pair.Key is Transform t) ((Transform)pair.Value).CopyLocal(t);
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            }
            root.name = srcRoot.name + "(Clone)";
            // As in Unity: where the original is in the world (or at its local place under a parent).
            Vector3 pos = srcRoot.tf.position; Quaternion rot = srcRoot.tf.rotation;
            if (!(parent is null)) root.tf.SetParent(parent, false);
            if (parent is null || worldStays) { root.tf.position = pos; root.tf.rotation = rot; }
            root.SetActive(srcRoot.activeSelf);
            return map[original];
        }

        /// <summary>Creates the clone tree, inactive, with fresh component instances (constructors run).</summary>
        static GameObject Build(GameObject src, Dictionary<Object, Object> map, bool active)
        {
            var go = new GameObject(src.name, src.tf.GetType(), active) { layer = src.layer, tag = src.tag };
            map[src] = go;
            map[src.tf] = go.tf;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var cc = go.Attach(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).on = b.on;
                map[c] = cc;
            }
            foreach (var child in src.tf.children)
            {
                var cg = Build(child.gameObject, map, child.gameObject.activeSelf);
                cg.tf.parentTf = go.tf;
                go.tf.children.Add(cg.tf);
            }
            return go;
        }

        /// <summary>Serialized fields as Unity picks them: public or [SerializeField], not static, readonly,
        /// [NonSerialized] or delegates. The engine's own built-in component stand-ins (not MonoBehaviours)
        /// copy all their fields, as Unity copies a built-in component's whole state.</summary>
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool builtIn = t.Assembly == engineAsm && !typeof(MonoBehaviour).IsAssignableFrom(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || builtIn || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
            {
                var v = CopyValue(f.GetValue(from), f.FieldType, map, depth, out bool ok);
                if (ok) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, out bool ok)
        {
            ok = true;
            // A null stays null here, while Unity, which never stores null for a [Serializable]
            // plain class field, gives the clone a fresh default instance of it.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            // The copy follows the value's runtime type; Unity serializes a plain class by the
            // field's declared type, so a subclass instance there comes back as the base class.
            var t = v.GetType();
            // decimal is copied here, though Unity does not serialize it.
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Delegate || depth > 10) { ok = false; return null; }
            // Lists and arrays whose elements are themselves lists or arrays are copied element by
            // element here; Unity serializes neither nested form.
            var elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null && typeof(Delegate).IsAssignableFrom(elem)) { ok = false; return null; }
            if (v is Array a)
            {
                var na = Array.CreateInstance(elem, a.Length);
                for (int i = 0; i < a.Length && ok; i++) na.SetValue(CopyValue(a.GetValue(i), elem, map, depth + 1, out ok), i);
                return na;
            }
            if (elem != null)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) if (ok) nl.Add(CopyValue(e, elem, map, depth + 1, out ok));
                return nl;
            }
            bool framework = t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System");
            if (t.IsValueType && (framework || t.Assembly == engineAsm)) return v;
            if (framework || !t.IsDefined(typeof(SerializableAttribute), false)) { ok = false; return null; }
            // A [Serializable] plain class or struct: copied by value, field by field.
            var copy = t.IsValueType ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
