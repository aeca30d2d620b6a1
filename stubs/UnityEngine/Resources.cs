// Stand-in for UnityEngine.Resources: TextAssets from Resources/<path>.json, GameObjects from the prefab
// descriptions in Resources/<path>.prefab (templates outside the scene), blank placeholder Sprites and AudioClips
// named after the path; anything else missing gives null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

        static string FullPath(string path, string extension) => Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
        static string AssetName(string path) => path.Substring(path.LastIndexOf('/') + 1);

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(FullPath(path, ".json")))
                return new TextAsset(File.ReadAllText(FullPath(path, ".json"))) { name = AssetName(path) };
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(FullPath(path, ".prefab")))
            {
                if (!s_Prefabs.TryGetValue(path, out GameObject prefab))
                {
                    prefab = PrefabReader.Read(AssetName(path), File.ReadAllLines(FullPath(path, ".prefab")));
                    s_Prefabs[path] = prefab;
                }
                return prefab;
            }
            if (type == typeof(Sprite)) return new Sprite { name = AssetName(path) };
            if (type == typeof(AudioClip)) return new AudioClip { name = AssetName(path) };
            return null;
        }
    }
}
