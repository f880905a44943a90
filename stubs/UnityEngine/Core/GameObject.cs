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
        Transform _transform;
        internal bool active = true;

        /// <summary>
        /// Any string can be assigned here, unlike Unity, which throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// A plain field that takes any int here; in Unity layer is a property limited to 0 through
        /// 31, and other values give an error.
        /// </summary>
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
            _transform = (Transform)Create(rect ? typeof(RectTransform) : typeof(Transform));
            components.Add(_transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (_transform.parent == null || _transform.parent._gameObject.activeInHierarchy); }
        }

        internal bool InPrefab
        {
            get { return isPrefab || (_transform.parent != null && _transform.parent._gameObject.InPrefab); }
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
                c._gameObject = this;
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

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                if (t._gameObject.activeInHierarchy && t._gameObject.GetComponent(typeof(T)) is T found)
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
            foreach (Transform child in _transform.children)
            {
                found = child._gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }
}
