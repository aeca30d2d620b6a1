// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable through Scene),
// lookups by name, path and tag, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>A prefab asset: it and its children stay outside the scene and get no lifecycle calls.</summary>
        internal bool m_IsTemplate;

        public Transform transform { get; }
        /// <summary>
        /// Takes any string; Unity refuses a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Scene.AddRoot(this);
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_IsTemplate = template;
            var t = new RectTransform();
            t.m_GameObject = this;
            m_Components.Add(t);
            transform = t;
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (transform.parent == null ? !IsTemplateRoot : transform.parent.gameObject.activeInHierarchy);
        bool IsTemplateRoot => m_IsTemplate;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (!Scene.InScene(this)) return;
            if (!wasActive && activeInHierarchy) Scene.Activate(this);
            else if (wasActive && !activeInHierarchy) Scene.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == null)
            {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Scene.Register(c);
            if (Scene.InScene(this) && activeInHierarchy) Scene.Wake(c);
            return c;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject go in Scene.Subtree(this))
                if (includeInactive || go.activeInHierarchy)
                {
                    T c = go.GetComponent<T>();
                    if (c != null) return c;
                }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Scene.Subtree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in m_Components.OfType<MonoBehaviour>().ToArray())
                Scene.Call(b, methodName, value == null ? null : new[] { value });
        }

        /// <summary>An active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Scene.Roots)
                {
                    if (root.name != first || !root.activeInHierarchy) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Scene.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// A tag that no active object has gives null here, even one never defined; Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Scene.AllObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }
}
