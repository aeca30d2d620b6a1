// The engine stand-in's core: the scene's root objects, the lifecycle calls Unity makes by reflection on
// (private) methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause/Focus),
// Invoke timers, coroutines, end-of-frame Destroy, and the frame loop the host (stubs/Player) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
            public float Rate;
        }

        class Routine
        {
            public MonoBehaviour Owner;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Waiting;
            public float ResumeAt;
            public Coroutine Handle = new Coroutine();
        }

        #region Scene membership
        internal static void AddRoot(GameObject go)
        {
            if (!go.m_IsTemplate && !Roots.Contains(go)) Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) => Roots.Remove(go);

        internal static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.m_Parent != null) t = t.m_Parent;
            return !t.gameObject.m_Destroyed && Roots.Contains(t.gameObject);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.m_Children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject))
                    yield return g;
        }

        internal static IEnumerable<GameObject> AllObjects() => Roots.ToArray().SelectMany(Subtree);

        internal static void Register(Component c)
        {
            if (c is Collider2D || c is Rigidbody2D) Physics2D.Register(c);
        }
        #endregion

        #region Lifecycle
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
                if (m != null) break;
            }
            s_Methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a method by name as Unity does; an exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : PadArgs(m, args));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        static object[] PadArgs(MethodInfo m, object[] args)
        {
            var ps = m.GetParameters();
            var result = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                result[i] = args != null && i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            return result;
        }

        /// <summary>Awake (once) and OnEnable for a component that has become active.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                s_Behaviours.Add(b);
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.m_OnEnabled && b.gameObject.activeInHierarchy)
            {
                b.m_OnEnabled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.m_OnEnabled) return;
            b.m_OnEnabled = false;
            StopCoroutines(b, null);
            Call(b, "OnDisable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Subtree(go).ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.m_Components.ToArray())
                    if (g.activeInHierarchy) Wake(c);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Subtree(go).ToArray())
                foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
                    Disable(b);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                GameObject[] all = Subtree(go).ToArray();
                if (InScene(go))
                {
                    foreach (GameObject g in all)
                        foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
                            Disable(b);
                    foreach (GameObject g in all)
                        foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
                            if (b.m_Awoken) Call(b, "OnDestroy", null);
                }
                Transform t = go.transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else RemoveRoot(go);
                t.m_Parent = null;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && InScene(c.gameObject))
                {
                    Disable(b);
                    if (b.m_Awoken) Call(b, "OnDestroy", null);
                }
                c.gameObject.m_Components.Remove(c);
                Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour b)
            {
                s_Behaviours.Remove(b);
                s_Invokes.RemoveAll(i => i.Target == b);
                s_Routines.RemoveAll(r => r.Owner == b);
            }
            Physics2D.Forget(c);
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Target = b, Method = method, Due = Time.time + time, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method) => s_Invokes.RemoveAll(i => i.Target == b && (method == null || i.Method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { Owner = owner };
            r.Stack.Push(routine);
            s_Routines.Add(r);
            Step(r);
            return r.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine handle)
        {
            foreach (Routine r in s_Routines.Where(x => x.Owner == owner && (handle == null || x.Handle == handle)).ToArray())
            {
                r.Handle.m_Done = true;
                s_Routines.Remove(r);
            }
        }

        static bool Ready(Routine r)
        {
            switch (r.Waiting)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= r.ResumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.m_Done;
                default: return true;
            }
        }

        static void Step(Routine r)
        {
            while (r.Stack.Count > 0)
            {
                IEnumerator e = r.Stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    more = false;
                    r.Stack.Clear();
                    break;
                }
                if (!more)
                {
                    r.Stack.Pop();
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested)
                {
                    r.Stack.Push(nested);
                    continue;
                }
                r.Waiting = y;
                if (y is WaitForSeconds w) r.ResumeAt = Time.time + w.m_Seconds;
                return;
            }
            r.Handle.m_Done = true;
            s_Routines.Remove(r);
        }
        #endregion

        #region Frame loop
        internal static void RunFrame()
        {
            Time.Advance();
            // Physics steps once per frame by the frame's deltaTime. Unity steps it zero or more
            // times per frame at a fixed timestep.
            Physics2D.Step(Time.deltaTime);

            MonoBehaviour[] snapshot = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.m_Destroyed || b.m_Started || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                Call(b, "Start", null);
            }
            // Unlike Unity's loop, no LateUpdate pass follows Update here.
            foreach (MonoBehaviour b in snapshot)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "Update", null);

            foreach (InvokeEntry i in s_Invokes.OrderBy(x => x.Due).ToArray())
            {
                if (i.Due > Time.time || !s_Invokes.Contains(i)) continue;
                if (i.Rate >= 0) i.Due += Math.Max(i.Rate, Time.deltaTime);
                else s_Invokes.Remove(i);
                Call(i.Target, i.Method, null);
            }

            foreach (Routine r in s_Routines.ToArray())
                if (s_Routines.Contains(r) && Ready(r)) Step(r);

            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void SendApplicationEvent(string name, bool value)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed) Call(b, name, new object[] { value });
        }
        #endregion
    }

    /// <summary>
    /// The host's hooks into the engine stand-in: the player (stubs/Player) runs frames and sends the
    /// application's background/foreground events through these, as Unity's player loop would.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame() => Scene.RunFrame();

        public static void SetApplicationPaused(bool paused)
        {
            if (paused)
            {
                Scene.SendApplicationEvent("OnApplicationFocus", false);
                Scene.SendApplicationEvent("OnApplicationPause", true);
            }
            else
            {
                Scene.SendApplicationEvent("OnApplicationPause", false);
                Scene.SendApplicationEvent("OnApplicationFocus", true);
            }
        }

        /// <summary>Every object of the scene, roots in order, each followed by its children.</summary>
        public static IEnumerable<GameObject> SceneObjects() => Scene.AllObjects();
    }
}
