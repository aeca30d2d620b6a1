/*
 * Routes events through one static table from EventType to a multicast delegate, shared by the
 * whole program. AddListener first lets OnListenerAdding create the entry and check its delegate
 * type, then combines the listener onto it. RemoveListener subtracts the listener, and
 * OnListenerRemoved drops the entry once it is empty. Broadcast looks the entry up and calls it
 * only when it casts to the delegate type matching the argument count and types.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件中心：按事件类型保存回调，广播时按添加顺序调用
/// </summary>
public class EventCenter
{
    private static Dictionary<EventType, Delegate> m_EventTable = new Dictionary<EventType, Delegate>();

    private static void OnListenerAdding(EventType eventType, Delegate callBack)
    {
        if (!m_EventTable.ContainsKey(eventType))
        {
            m_EventTable.Add(eventType, null);
        }
        Delegate d = m_EventTable[eventType];
        // The first listener fixes the signature for an event type: after
        // AddListener<int>(ChangeCoin, f), adding a CallBack<float> for ChangeCoin throws. The
        // check runs only on a non-null entry, so an entry that was emptied and removed accepts a
        // new type.
        if (d != null && d.GetType() != callBack.GetType())
        {
            throw new Exception(string.Format("尝试为事件{0}添加不同类型的委托，当前事件所对应的委托是{1}，要添加的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
        }
    }

    private static void OnListenerRemoved(EventType eventType)
    {
        // This indexes the table directly, so it relies on the caller having already confirmed
        // that the key exists.
        if (m_EventTable[eventType] == null)
        {
            m_EventTable.Remove(eventType);
        }
    }

    #region 添加监听
    public static void AddListener(EventType eventType, CallBack callBack)
    {
        OnListenerAdding(eventType, callBack);
        // The cast is needed because Delegate has no + operator; a fresh entry is null, and null +
        // callBack is just callBack.
        m_EventTable[eventType] = (CallBack)m_EventTable[eventType] + callBack;
    }

    public static void AddListener<T>(EventType eventType, CallBack<T> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] + callBack;
    }

    public static void AddListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X>)m_EventTable[eventType] + callBack;
    }

    public static void AddListener<T, X, Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y>)m_EventTable[eventType] + callBack;
    }
    #endregion

    #region 移除监听
    public static void RemoveListener(EventType eventType, CallBack callBack)
    {
        if (m_EventTable.ContainsKey(eventType))
        {
            // Subtraction removes only the last matching occurrence, so a listener added twice
            // needs two removals before the entry empties and is dropped.
            m_EventTable[eventType] = (m_EventTable[eventType] as CallBack) - callBack;
            OnListenerRemoved(eventType);
        }
    }

    public static void RemoveListener<T>(EventType eventType, CallBack<T> callBack)
    {
        if (m_EventTable.ContainsKey(eventType))
        {
            m_EventTable[eventType] = (m_EventTable[eventType] as CallBack<T>) - callBack;
            OnListenerRemoved(eventType);
        }
    }

    public static void RemoveListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        if (m_EventTable.ContainsKey(eventType))
        {
            m_EventTable[eventType] = (m_EventTable[eventType] as CallBack<T, X>) - callBack;
            OnListenerRemoved(eventType);
        }
    }

    public static void RemoveListener<T, X, Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        if (m_EventTable.ContainsKey(eventType))
        {
            m_EventTable[eventType] = (m_EventTable[eventType] as CallBack<T, X, Y>) - callBack;
            OnListenerRemoved(eventType);
        }
    }
    #endregion

    #region 广播
    public static void Broadcast(EventType eventType)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // If the argument types differ from the registered signature, the as cast gives null
            // and nothing is called, with no error; for example, Broadcast<long> on an event
            // holding CallBack<int>.
            CallBack callBack = d as CallBack;
            if (callBack != null)
            {
                // An exception thrown by one listener propagates out of Broadcast, and the
                // listeners after it are not called.
                callBack();
            }
        }
    }

    public static void Broadcast<T>(EventType eventType, T arg)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T> callBack = d as CallBack<T>;
            if (callBack != null)
            {
                callBack(arg);
            }
        }
    }

    public static void Broadcast<T, X>(EventType eventType, T arg1, X arg2)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X> callBack = d as CallBack<T, X>;
            if (callBack != null)
            {
                callBack(arg1, arg2);
            }
        }
    }

    public static void Broadcast<T, X, Y>(EventType eventType, T arg1, X arg2, Y arg3)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y> callBack = d as CallBack<T, X, Y>;
            if (callBack != null)
            {
                callBack(arg1, arg2, arg3);
            }
        }
    }
    #endregion
}
