// Stand-in for UnityEngine.Object: Unity's null (a destroyed object compares equal to null and is false as a bool),
// Instantiate (deep clone of a hierarchy, "(Clone)" names, fields copied and references into the original remapped),
// Destroy at the end of the frame, DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => Scene.QueueDestroy(obj);
        public static void DestroyImmediate(Object obj) => Scene.DestroyNow(obj);
        /// <summary>
        /// The body is empty here. In Unity this call moves the object's root into a scene that
        /// survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);

        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, (Component)pair.Value, map);
            Scene.AddRoot(clone);
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            Scene.Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            map[src] = go;
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            Transform st = src.transform, dt = go.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            ((RectTransform)dt).sizeDelta = ((RectTransform)st).sizeDelta;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                Scene.Register(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Copies what Unity serializes: every field of the engine and plug-in stand-ins, and the public or
        /// [SerializeField] fields of the game's scripts. Collections are copied, references into the
        /// cloned hierarchy point at their clones, events start without runtime listeners.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object value = f.GetValue(src);
                // Unity copies an event's persistent listeners along with its other serialized
                // data. Here every UnityEventBase field gets a fresh event of the same type with
                // no listeners at all.
                if (value is Events.UnityEventBase)
                    f.SetValue(dst, Activator.CreateInstance(value.GetType()));
                else if (TryConvert(value, map, out object converted))
                    f.SetValue(dst, converted);
                else if (IsStandIn(f.DeclaringType))
                    f.SetValue(dst, value);
            }
        }

        static bool IsStandIn(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro") || ns.StartsWith("DragonBones") || ns.StartsWith("DG.");
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (!IsStandIn(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        static bool TryConvert(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o)
            {
                result = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!TryConvert(array.GetValue(i), map, out object e)) return false;
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    if (!TryConvert(item, map, out object e)) return false;
                    copy.Add(e);
                }
                result = copy;
                return true;
            }
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
