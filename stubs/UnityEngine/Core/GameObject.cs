// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation and the life cycle messages it triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A scene or prefab object holding a Transform and components.</summary>
    public class GameObject : Object
    {
        [ThreadStatic] internal static GameObject adding;

        internal List<Component> components = new List<Component>();
        Transform tr;
        internal bool active = true;

        public string tag = "Untagged";
        public int layer;

        /// <summary>Stand-in only: set by the host on a prefab root; prefabs get no messages.</summary>
        public bool isPrefab { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)))
        {
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, bool rect)
        {
            objName = name;
            tr = (Transform)Create(rect ? typeof(RectTransform) : typeof(Transform));
            components.Add(tr);
            EngineLoop.objects.Add(this);
        }

        public Transform transform
        {
            get { return tr; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (tr.parent == null || tr.parent.go.activeInHierarchy); }
        }

        internal bool InPrefab
        {
            get { return isPrefab || (tr.parent != null && tr.parent.go.InPrefab); }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                EngineLoop.Refresh(this);
            }
        }

        internal Component Create(Type type)
        {
            GameObject before = adding;
            adding = this;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.go = this;
                return c;
            }
            finally
            {
                adding = before;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Create(type);
            components.Add(c);
            Cloner.ApplyDefaults(c);
            EngineLoop.RefreshComponent(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (t.go.activeInHierarchy && t.go.GetComponent(typeof(T)) is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            if (GetComponent(typeof(T)) is T found)
            {
                return found;
            }
            foreach (Transform child in tr.children)
            {
                found = child.go.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }
    }
}
