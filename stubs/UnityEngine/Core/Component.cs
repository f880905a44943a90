// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): parts attached to a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go = GameObject.adding;
        [NonSerialized] internal bool awoken, enabledSent, started;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return go.tag == value;
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    EngineLoop.RefreshComponent(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return on && enabledSent; }
        }

        internal override bool IsEnabled
        {
            get { return on; }
        }
    }

    /// <summary>Base class of scripts.</summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
