/*
 * Util adds and initializes a UIUtil on first access and then reuses it; each UIUtilBase on an
 * object adds its own UIUtil.
 */
using UnityEngine;

/// <summary>
/// 预制体节点脚本的基类，和PoolBase一样提供Util
/// </summary>
public class UIUtilBase : MonoBehaviour
{
    private UIUtil _util;
    protected UIUtil Util
    {
        get
        {
            if (_util == null)
            {
                _util = gameObject.AddComponent<UIUtil>();
                _util.Init();
            }
            return _util;
        }
    }
}
