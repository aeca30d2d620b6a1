/*
 * Base class for pooled objects. It creates and initialises a UIUtil component on first access to
 * Util, and gives empty Init and Enable hooks for subclasses.
 */
using UnityEngine;

public class PoolBase : MonoBehaviour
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
    public virtual void Init() { }
    public virtual void Enable() { }
}
