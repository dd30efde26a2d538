// Stand-in for Unity's player loop, the stand-in's own class for the host: it starts the game's
// [RuntimeInitializeOnLoadMethod] methods and runs frames (start, triggers, update, invokes and
// coroutines, animation events, late update, end of frame, destroys) with input given by the host.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<Object> s_PendingDestroy = new List<Object>();
        // Answers of the platform (the store's), given to the game after the next frame's Update.
        internal static List<Action> s_Answers = new List<Action>();
        private static Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static bool QuitRequested { get; internal set; }

        public static void Initialize(Assembly game)
        {
            foreach (Type type in game.GetTypes())
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                    {
                        m.Invoke(null, null);
                    }
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            // While a download is in flight, game time does not run ahead of real time.
            bool waitForNetwork = WWW.s_Pending > 0;
            DateTime frameStart = DateTime.UtcNow;
            Time.time += Time.deltaTime;

            List<GameObject> scene = Scene.All();
            List<MonoBehaviour> behaviours = Behaviours(scene);
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            Collider.Step(scene);
            SendToStarted(behaviours, "Update");
            List<Action> answers = new List<Action>(s_Answers);
            s_Answers.Clear();
            foreach (Action answer in answers)
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }

            List<PendingInvoke> due = s_Invokes.FindAll(i => i.time <= Time.time);
            s_Invokes.RemoveAll(i => i.time <= Time.time);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (PendingInvoke i in due)
            {
                if (i.target != null)
                {
                    Send(i.target, i.method);
                }
            }
            StepCoroutines(false);
            Animator.Step();
            SendToStarted(behaviours, "LateUpdate");
            StepCoroutines(true);

            List<Object> destroy = new List<Object>(s_PendingDestroy);
            s_PendingDestroy.Clear();
            foreach (Object o in destroy)
            {
                Object.DestroyImmediate(o);
            }
            Input.EndFrame();

            if (waitForNetwork)
            {
                TimeSpan left = TimeSpan.FromSeconds(Time.deltaTime) - (DateTime.UtcNow - frameStart);
                if (left > TimeSpan.Zero)
                {
                    Thread.Sleep(left);
                }
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.s_KeysDown.Add(key);
        }

        public static void MouseDown(Vector3 position)
        {
            Input.mousePosition = position;
            Input.s_MouseDown = true;
        }

        public static void MouseUp(Vector3 position)
        {
            Input.mousePosition = position;
            Input.s_MouseUp = true;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours(Scene.All()))
            {
                Send(b, "OnApplicationPause", paused);
            }
        }

        // The state an animator last played, for the host to show.
        public static string StateOf(Animator animator)
        {
            return animator.m_StateName;
        }

        private static List<MonoBehaviour> Behaviours(List<GameObject> scene)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        private static void SendToStarted(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        // Wakes everything under an object that has just become active, parent first.
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Scene.Walk(root, false))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (c is Animator)
            {
                ((Animator)c).PlayDefault();
            }
            if (!c.m_Awoken && c is MonoBehaviour)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
        }

        // Messages are found by name on the most derived type that declares them, public or not.
        internal static bool Send(Component target, string message, params object[] args)
        {
            if (target == null)
            {
                return false;
            }
            Type type = target.GetType();
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, message);
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= args.Length)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                s_Methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                if (result is System.Collections.IEnumerator)
                {
                    ((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                }
                else if ((co.m_Wait is WaitForEndOfFrame) == endOfFrame
                    && !(co.m_Wait is WWW && !((WWW)co.m_Wait).isDone)
                    && !(co.m_Wait is Coroutine && !((Coroutine)co.m_Wait).m_Done))
                {
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (co.m_Routine.MoveNext())
                {
                    co.m_Wait = co.m_Routine.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            co.m_Done = true;
        }
    }

    // The running scene: root objects in creation order, walked depth first.
    internal static class Scene
    {
        internal static List<GameObject> Roots = new List<GameObject>();

        internal static List<GameObject> All()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                Collect(root, root.activeInHierarchy, false, list);
            }
            return list;
        }

        internal static List<GameObject> Walk(GameObject root, bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, includeInactive || root.activeInHierarchy, includeInactive, list);
            return list;
        }

        // The parent's state is known here, so only the object's own flag is read.
        private static void Collect(GameObject go, bool active, bool includeInactive, List<GameObject> list)
        {
            if (!active)
            {
                return;
            }
            list.Add(go);
            List<Transform> children = go.transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = children[i].gameObject;
                Collect(child, includeInactive || child.m_Active, includeInactive, list);
            }
        }
    }
}
