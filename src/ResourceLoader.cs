/*
 * Loads assets from Unity Resources by path. Prefabs are instantiated under an optional parent,
 * and a missing prefab is logged and returns null; sprites and text are returned as loaded.
 */
using UnityEngine;

public class ResourceLoader : ILoader
{
    public GameObject LoadPrefab(string path, Transform parent = null)
    {
        var g = Resources.Load<GameObject>(path);
        if (g == null)
        {
            Debug.Log("路径" + path + "不存在");
            return null;
        }
        return GameObject.Instantiate(g, parent);
    }

    public Sprite LoadImage(string path)
    {
        return Resources.Load<Sprite>(path);
    }
    public TextAsset LoadText(string path)
    {
        return Resources.Load<TextAsset>(path);
    }

}
