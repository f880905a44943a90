// Stand-in for the Unity engine's player loop and message sending (stand-in only API, used by host/ and tests).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs frames: Start, Update, physics, agents, LateUpdate, OnGUI, destroys.</summary>
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();

        /// <summary>All live GameObjects that are not part of a prefab.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.FindAll(g => !g.IsDestroyed && !g.InPrefab); }
        }

        public static void RunFrame(float step)
        {
            // Objects destroyed between frames (e.g. in Awake at load) are gone before Start, as in Unity.
            ProcessDestroys();
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            // The step is used as given; Unity caps each frame's deltaTime at
            // Time.maximumDeltaTime.
            Time.time += Time.deltaTime;
            foreach (Component c in Live())
            {
                if (c.enabledSent && !c.started && !c.IsDestroyed)
                {
                    c.started = true;
                    Messages.Call(c, "Start");
                }
            }
            SendLive("Update");
            // Physics steps once here, after Update; Unity runs its fixed-step physics, with
            // FixedUpdate, before Update, zero or more times per frame.
            Physics.Simulate();
            UnityEngine.AI.NavMeshAgent.StepAll(Time.deltaTime);
            SendLive("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is sent once per frame here; Unity calls it several times per frame, once for
            // each GUI event such as layout and repaint.
            SendLive("OnGUI");
            ProcessDestroys();
            Input.EndFrame();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (Component c in Live())
            {
                Messages.Call(c, "OnApplicationPause", paused);
            }
        }

        public static void SendApplicationQuit()
        {
            foreach (Component c in Live())
            {
                Messages.Call(c, "OnApplicationQuit");
            }
        }

        /// <summary>Forgets every object (they count as destroyed) and resets the engine's static state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.IsDestroyed = true;
                foreach (Component c in g.components)
                {
                    c.IsDestroyed = true;
                }
            }
            objects.Clear();
            pendingDestroy.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Input.Reset();
            GUI.Boxes.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.QuitRequested = false;
        }

        /// <summary>Components of scene objects that are active and whose Awake ran.</summary>
        static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components)
                {
                    if (c.awoken && !c.IsDestroyed && g.activeInHierarchy && !g.InPrefab)
                    {
                        live.Add(c);
                    }
                }
            }
            return live;
        }

        static void SendLive(string message)
        {
            foreach (Component c in Live())
            {
                if (c.enabledSent && c.started && !c.IsDestroyed)
                {
                    Messages.Call(c, message);
                }
            }
        }

        /// <summary>Sends Awake/OnEnable/OnDisable to a whole subtree after its activity may have changed.</summary>
        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Refresh(child._gameObject);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            GameObject g = c._gameObject;
            if (c.IsDestroyed || g == null)
            {
                return;
            }
            if (!c.awoken && g.activeInHierarchy && !g.InPrefab)
            {
                c.awoken = true;
                Messages.Call(c, "Awake");
            }
            bool on = c.awoken && !c.IsDestroyed && g.activeInHierarchy && !g.InPrefab && c.IsEnabled;
            if (on && !c.enabledSent)
            {
                c.enabledSent = true;
                Messages.Call(c, "OnEnable");
            }
            else if (!on && c.enabledSent)
            {
                c.enabledSent = false;
                Messages.Call(c, "OnDisable");
            }
        }

        internal static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o.IsDestroyed)
                    {
                        continue;
                    }
                    if (o is GameObject g)
                    {
                        DestroyTree(g);
                        g.transform.Link(null);
                    }
                    else if (o is Component c)
                    {
                        Kill(c);
                        c._gameObject.components.Remove(c);
                    }
                    else
                    {
                        o.IsDestroyed = true;
                    }
                }
            }
            objects.RemoveAll(g => g.IsDestroyed);
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                Kill(c);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                DestroyTree(child._gameObject);
            }
            g.IsDestroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.IsDestroyed)
            {
                return;
            }
            if (c.enabledSent)
            {
                c.enabledSent = false;
                Messages.Call(c, "OnDisable");
            }
            if (c.awoken)
            {
                Messages.Call(c, "OnDestroy");
            }
            c.IsDestroyed = true;
        }
    }

    /// <summary>Finds script messages by name (most derived declaration first) and calls them, logging exceptions.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

        static MethodInfo Find(Type type, string name, Type arg)
        {
            if (cache.TryGetValue((type, name, arg), out MethodInfo found))
            {
                return found;
            }
            for (Type k = type; k != null && found == null; k = k.BaseType)
            {
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(arg)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[(type, name, arg)] = found;
            return found;
        }

        internal static void Call(Component c, string name)
        {
            Invoke(c, Find(c.GetType(), name, null), null);
        }

        internal static void Call(Component c, string name, object arg)
        {
            Invoke(c, Find(c.GetType(), name, arg.GetType()), new object[] { arg });
        }

        /// <summary>Sends a message with one argument to every component on the target's GameObject.</summary>
        internal static void Send(Component target, string name, object arg)
        {
            foreach (Component c in target._gameObject.components.ToArray())
            {
                if (!c.IsDestroyed)
                {
                    Call(c, name, arg);
                }
            }
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            if (m == null)
            {
                return;
            }
            try
            {
                // A message method that returns IEnumerator, such as a coroutine Start, only
                // creates the iterator here and its body never runs, unlike Unity, which starts it
                // as a coroutine.
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
