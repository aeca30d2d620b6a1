/*
 * Keeps inactive GameObjects in lists keyed by prefab name so they can be reused instead of
 * instantiated again. initPool fills a list ahead of time, and OutPool takes the first stored
 * object or instantiates one from Resources. JoinPool deactivates an object and stores it under
 * its name with the instantiation suffix removed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池的管理器
/// </summary>
public class PoolMgr : NormalSingleton<PoolMgr>{

    static PoolMgr instance;
    Dictionary<string, List<GameObject>> pools;

    public PoolMgr() {
        pools = new Dictionary<string, List<GameObject>>();
    }

    /// <summary>
    /// 初始化容器
    /// </summary>
    public void init() {
        // Replaces the dictionary without destroying the objects it held.
        pools = new Dictionary<string, List<GameObject>>();
    }
    /// <summary>
    /// 拿出对象池中的物品
    /// </summary>
    /// <param name="objName"></param>
    /// <returns></returns>
    public GameObject OutPool(string objName,Transform parent) {
        if (pools.ContainsKey(objName) && pools[objName].Count > 0) {
            GameObject obj = pools[objName][0];
            pools[objName].Remove(obj);
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
            return obj;
        }
        //在池子没有东西的时候就从Resources中取
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(Paths.POOL_FOLDER + objName));
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }


    /// <summary>
    /// 批量初始化池
    /// </summary>
    public void initPool(string name, Transform parent, int count)
    {

        for (int i = 0; i < count; ++i) {
            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(Paths.POOL_FOLDER + name));
            go.transform.SetParent(parent);
            go.SetActive(false);
            if (pools.ContainsKey(name))
                pools[name].Add(go);
            else
                pools.Add(name, new List<GameObject>() { go });
        }

    }
    /// <summary>
    /// 让物品加入到对象池中
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="parent"></param>
    public void JoinPool(GameObject obj,Transform parent = null) {
        obj.SetActive(false);
        obj.transform.SetParent(parent == null ? obj.transform.parent : parent);
        // Unity names instances "Name(Clone)", so dropping the last seven characters recovers the
        // key: "Bullet(Clone)" gives "Bullet". A name shorter than seven characters throws.
        string name = obj.name.Substring(0, obj.name.Length-7);
        if (pools.ContainsKey(name))
        {
            // An object already in its list is not added twice; it is only moved to parent, which
            // may be null.
            if (pools[name].Contains(obj))
            {
                obj.transform.SetParent(parent);
                return;
            }
            else
                pools[name].Add(obj);
                
        }
        else
            pools.Add(name, new List<GameObject>() { obj });
    }
}
