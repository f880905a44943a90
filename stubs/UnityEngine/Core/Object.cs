// Stand-in for the Unity engine (UnityEngine.Object, ScriptableObject): identity, destroyed-equals-null, Destroy, Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of every engine object; a destroyed object compares equal to null.</summary>
    public class Object
    {
        static int nextId;

        [NonSerialized] int id = ++nextId;
        [NonSerialized] internal bool IsDestroyed;
        internal string objName = "";

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c._gameObject != null ? c._gameObject.objName : objName;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c._gameObject != null)
                {
                    c._gameObject.objName = value;
                }
                else
                {
                    objName = value;
                }
            }
        }

        public int GetInstanceID()
        {
            return id;
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsDestroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Marks a GameObject or component for removal at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a Transform is silently skipped in this stub, while Unity refuses the
            // same call with a logged error.
            if (!IsNull(obj) && !(obj is Transform))
            {
                EngineLoop.pendingDestroy.Add(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original);
        }

        /// <summary>Live components of type T on active scene objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in EngineLoop.SceneObjects)
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g.components)
                {
                    if (c is T t && !c.IsDestroyed)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>Data asset object, made with CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = (T)Activator.CreateInstance(typeof(T), true);
            Cloner.ApplyDefaults(so);
            return so;
        }
    }
}
