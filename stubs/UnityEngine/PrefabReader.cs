// Reads the prefab descriptions in Resources/Prefab: one line a node, its path below the root,
// the component types to add and key=value settings (tag, active, pos, size, scale, text, or a field/property of
// one of the node's components: numbers, true/false, x,y, node paths, comma-separated paths, sprite, sprite*N).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        static Dictionary<string, Type> s_Types;

        internal static GameObject Read(string name, string[] lines)
        {
            var root = new GameObject(name, true);
            var settings = new List<(GameObject, string, string)>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                GameObject node = Node(root, words[0]);
                for (int i = 1; i < words.Length; i++)
                {
                    string word = words[i];
                    int eq = word.IndexOf('=');
                    if (eq < 0)
                    {
                        AddComponent(node, word);
                        continue;
                    }
                    string key = word.Substring(0, eq);
                    if (key == "text")
                    {
                        settings.Add((node, key, line.Substring(line.IndexOf("text=", StringComparison.Ordinal) + 5)));
                        break;
                    }
                    settings.Add((node, key, word.Substring(eq + 1)));
                }
            }
            foreach (var (node, key, value) in settings)
                Apply(root, node, key, value);
            return root;
        }

        static GameObject Node(GameObject root, string path)
        {
            Transform t = root.transform;
            if (path == ".") return root;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    var go = new GameObject(part, false);
                    go.transform.m_Parent = t;
                    t.m_Children.Add(go.transform);
                    next = go.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        static void AddComponent(GameObject node, string typeName)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                Debug.LogError("Prefab " + node.transform.root.name + ": no component type " + typeName);
                return;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = node;
            node.m_Components.Add(c);
        }

        static Type FindType(string name)
        {
            if (s_Types == null || !s_Types.ContainsKey(name))
            {
                s_Types = new Dictionary<string, Type>();
                foreach (Assembly a in LoadedAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) s_Types[t.Name] = t;
                }
            }
            return s_Types.TryGetValue(name, out Type found) ? found : null;
        }

        static IEnumerable<Assembly> LoadedAssemblies()
        {
            var seen = new Dictionary<string, Assembly>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                string n = a.GetName().Name;
                if (seen.ContainsKey(n) || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib") continue;
                seen[n] = a;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    if (!seen.ContainsKey(r.Name))
                        try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
            }
            return seen.Values;
        }

        static void Apply(GameObject root, GameObject node, string key, string value)
        {
            switch (key)
            {
                case "tag": node.tag = value; return;
                case "active": node.m_ActiveSelf = bool.Parse(value); return;
                case "pos": node.transform.m_LocalPosition = (Vector3)Vector(value); return;
                case "size": ((RectTransform)node.transform).sizeDelta = (Vector2)Vector(value); return;
                case "scale":
                    float s = Float(value);
                    node.transform.m_LocalScale = new Vector3(s, s, s);
                    return;
            }
            foreach (Component c in node.m_Components)
            {
                for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    PropertyInfo p = t.GetProperty(key, flags);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(c, Convert(root, value, p.PropertyType));
                        return;
                    }
                    FieldInfo f = t.GetField(key, flags);
                    if (f != null)
                    {
                        f.SetValue(c, Convert(root, value, f.FieldType));
                        return;
                    }
                }
            }
            Debug.LogError("Prefab " + root.name + ": node " + node.name + " has no setting " + key);
        }

        static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static Vector3 Vector(string s)
        {
            float[] v = s.Split(',').Select(Float).ToArray();
            return new Vector3(v[0], v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0);
        }

        static object Convert(GameObject root, string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return bool.Parse(value);
            if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return Float(value);
            if (type == typeof(double)) return double.Parse(value, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Vector2)) return (Vector2)Vector(value);
            if (type == typeof(Vector3)) return Vector(value);
            if (type == typeof(Color))
            {
                float[] c = value.Split(',').Select(Float).ToArray();
                return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
            }
            // Every sprite setting gives a new Sprite named "sprite", not the sprite asset that a
            // Unity prefab would reference.
            if (type == typeof(Sprite)) return new Sprite { name = "sprite" };
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                string[] items = element == typeof(Sprite) && value.StartsWith("sprite*")
                    ? Enumerable.Repeat("sprite", int.Parse(value.Substring(7))).ToArray()
                    : value.Split(',');
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(root, items[i], element), i);
                return array;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Transform t = value == "." ? root.transform : root.transform.Find(value);
                if (t == null)
                {
                    Debug.LogError("Prefab " + root.name + ": no node " + value);
                    return null;
                }
                if (type == typeof(GameObject)) return t.gameObject;
                if (type.IsAssignableFrom(typeof(RectTransform))) return t;
                return t.gameObject.GetComponent(type);
            }
            throw new FormatException("Prefab " + root.name + ": cannot read " + value + " as " + type.Name);
        }
    }
}
