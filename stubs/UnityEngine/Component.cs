// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: Invoke, InvokeRepeating, CancelInvoke and
// coroutines (by object or by name) run on the game clock of Scene's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && Scene.InScene(gameObject) && gameObject.activeInHierarchy)
                {
                    if (value) Scene.Wake(mb);
                    else Scene.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy && Scene.InScene(gameObject);
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_OnEnabled;
        [NonSerialized] internal bool m_Started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Scene.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Scene.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Scene.CancelInvoke(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = Scene.Call(this, methodName, null) as IEnumerator;
            return routine == null ? null : Scene.StartCoroutine(this, routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_Done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
