// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): parts attached to a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject = GameObject.adding;
        [NonSerialized] internal bool awoken, enabledSent, started;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        /// <summary>
        /// Any string is compared here; Unity raises an error when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public bool CompareTag(string value)
        {
            return _gameObject.tag == value;
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EngineLoop.RefreshComponent(this);
                }
            }
        }

        internal override bool IsEnabled
        {
            get { return _enabled; }
        }
    }

    /// <summary>Base class of scripts.</summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
