// Stand-in for the Unity engine's object cloning (Object.Instantiate) and the field defaults of a newly added component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Copies serialized fields of objects and hierarchies, remapping references into the copy.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?._gameObject;
            if (src == null)
            {
                Object copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.objName = original.objName + "(Clone)";
                ApplyDefaults(copy);
                return (T)copy;
            }
            GameObject root = Shell(src, null, map);
            root.objName = src.objName + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                    ApplyDefaults(pair.Value);
                }
            }
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            EngineLoop.Refresh(root);
            return (T)map[original];
        }

        static GameObject Shell(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.objName, src.transform is RectTransform);
            g.transform.Link(parent);
            g.tag = src.tag;
            g.layer = src.layer;
            g.active = src.active;
            map[src] = g;
            map[src.transform] = g.transform;
            List<Component> list = new List<Component> { g.transform };
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.IsDestroyed)
                {
                    Component copy = g.Create(c.GetType());
                    list.Add(copy);
                    map[c] = copy;
                }
            }
            // Components that constructors added on their own are dropped: the copies of the original's stand for them.
            g.components = list;
            foreach (Transform child in src.transform.children)
            {
                Shell(child._gameObject, g.transform, map);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type k = from.GetType(); k != null && k != typeof(object); k = k.BaseType)
            {
                bool stub = k.Assembly == stubs;
                foreach (FieldInfo f in k.GetFields(Fields))
                {
                    if (NonSerialized(f) || (!stub && !IsSerialized(f)))
                    {
                        continue;
                    }
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !NonSerialized(f) && Serializable(f.FieldType);
        }

        static bool NonSerialized(FieldInfo f)
        {
            return f.IsDefined(typeof(NonSerializedAttribute), false);
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            Type t = v.GetType();
            if (v is Object || v is string || t.IsPrimitive || t.IsEnum || v is Delegate)
            {
                return map.TryGetValue(v, out object mapped) ? mapped : v;
            }
            if (v is UnityEventBase e)
            {
                UnityEventBase n = (UnityEventBase)New(t);
                foreach (Delegate d in e.calls)
                {
                    n.calls.Add(d.Target != null && map.TryGetValue(d.Target, out object target)
                        ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
                }
                return n;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(Copy(a.GetValue(i), map), i);
                }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    n.Add(Copy(x, map));
                }
                return n;
            }
            if ((t.Assembly == stubs && !t.IsValueType) || IsCustom(t))
            {
                object n = New(t);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.Assembly == stubs)
            {
                return !typeof(Delegate).IsAssignableFrom(t);
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e);
            }
            return IsCustom(t);
        }

        /// <summary>A script's own [Serializable] class or struct.</summary>
        static bool IsCustom(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != stubs && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Gives a script's null serialized fields the values Unity gives a fresh component: empty arrays, lists and strings, new events and curves.</summary>
        internal static void ApplyDefaults(object o)
        {
            // A null field of a script's own [Serializable] class stays null here, whereas Unity's
            // serializer gives it a new instance.
            for (Type k = o.GetType(); k != null && k.Assembly != stubs; k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(o) != null)
                    {
                        continue;
                    }
                    Type t = f.FieldType;
                    if (t == typeof(string))
                    {
                        f.SetValue(o, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(o, Activator.CreateInstance(t));
                    }
                    else if ((typeof(UnityEventBase).IsAssignableFrom(t) || t == typeof(AnimationCurve)) && !t.IsAbstract)
                    {
                        f.SetValue(o, New(t));
                    }
                }
            }
        }
    }
}
