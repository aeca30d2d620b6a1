/*
 * Caches a UIUtilData for each relative path under this transform, so repeated Get calls skip
 * transform.Find. Self wraps this object and stays null until Init runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 节点查找工具，按路径缓存子节点
/// </summary>
public class UIUtil : MonoBehaviour
{
    private Dictionary<string, UIUtilData> _dataDic = new Dictionary<string, UIUtilData>();

    public UIUtilData Self { get; private set; }

    public void Init()
    {
        Self = new UIUtilData(gameObject);
    }

    public UIUtilData Get(string path)
    {
        if (!_dataDic.ContainsKey(path))
        {
            Transform trans = transform.Find(path);
            // A missing path logs an error and returns null without caching it, so each later call
            // searches again.
            if (trans == null)
            {
                Debug.LogError(name + "下找不到节点：" + path);
                return null;
            }
            _dataDic.Add(path, new UIUtilData(trans.gameObject));
        }
        return _dataDic[path];
    }
}
