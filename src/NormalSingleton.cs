/// <summary>
/// 普通单例基类，首次访问Instance时创建
/// </summary>
public class NormalSingleton<T> where T : class, new()
{
    /// <summary>
    /// Static per closed generic type: each T gets its own instance, created on the first Instance
    /// read through T's parameterless constructor.
    /// </summary>
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
