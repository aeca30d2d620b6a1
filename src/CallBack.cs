/// <summary>
/// 事件回调委托
/// </summary>
public delegate void CallBack();
/// <summary>
/// The generic forms pass one to three typed arguments to a listener.
/// </summary>
public delegate void CallBack<T>(T arg);
public delegate void CallBack<T, X>(T arg1, X arg2);
public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);
