/// <summary>
/// 数据存储接口
/// </summary>
public interface IDataMemory
{
    /// <summary>
    /// Which T is supported is up to each implementation; PlayerPrefsMemory handles only string,
    /// int and float.
    /// </summary>
    T Get<T>(string key);
    void Set<T>(string key, T value);
    void Clear(string key);
    void ClearAll();
}
