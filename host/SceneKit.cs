using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Small builders the scenes share: objects, prefabs, UI widgets and their button wiring, as a
    /// scene file and its prefabs would hold them.
    /// </summary>
    public static class SceneKit
    {
        /// <summary>An inactive root; Program activates it once the scene is wired.</summary>
        public static GameObject Root()
        {
            GameObject root = new GameObject("Scene");
            root.SetActive(false);
            return root;
        }

        /// <summary>A prefab root: kept out of the scene, cloned by the scripts.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return AddAll(go, components);
        }

        public static GameObject Obj(string name, GameObject parent, params Type[] components)
        {
            // A RectTransform comes with the object; the rest are added once it is parented, so
            // that nothing wakes before the scene root is activated.
            bool ui = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            return AddAll(go, components);
        }

        static GameObject AddAll(GameObject go, Type[] components)
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                {
                    go.AddComponent(type);
                }
            }
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, Vector3 position, params Type[] components)
        {
            GameObject go = Obj(name, parent, components);
            go.transform.position = position;
            return go;
        }

        public static T Add<T>(string name, GameObject parent) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        public static GameObject Ui(string name, GameObject parent)
        {
            return Obj(name, parent, typeof(RectTransform));
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            Text t = Ui(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Button Button(string name, GameObject parent, UnityAction onClick = null)
        {
            Button b = Ui(name, parent).AddComponent<Button>();
            if (onClick != null)
            {
                b.onClick.AddListener(onClick);
            }
            return b;
        }

        public static Toggle Toggle(string name, GameObject parent, bool isOn, UnityAction<bool> onChanged = null)
        {
            Toggle t = Ui(name, parent).AddComponent<Toggle>();
            t.isOn = isOn;
            if (onChanged != null)
            {
                t.onValueChanged.AddListener(onChanged);
            }
            return t;
        }

        public static Slider Slider(string name, GameObject parent, float value, UnityAction<float> onChanged = null)
        {
            Slider s = Ui(name, parent).AddComponent<Slider>();
            s.value = value;
            if (onChanged != null)
            {
                s.onValueChanged.AddListener(onChanged);
            }
            return s;
        }
    }
}
