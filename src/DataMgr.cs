/*
 * Wraps a PlayerPrefsMemory store behind the IDataMemory calls. String, int and float values pass
 * straight through, and any other type is saved as a Json.NET string under its key.
 */
using Newtonsoft.Json;

/// <summary>
/// 数据的方法操作类
/// </summary>
public class DataMgr : NormalSingleton<DataMgr>, IDataMemory
{
    private IDataMemory _dataMemory;

    public DataMgr()
    {
        _dataMemory = new PlayerPrefsMemory();
    }

    /// <summary>
    /// 根据Key来清除数据
    /// </summary>
    /// <param name="key"></param>
    public void Clear(string key)
    {
        _dataMemory.Clear(key);
    }

    /// <summary>
    /// 全部清除
    /// </summary>
    public void ClearAll()
    {
        _dataMemory.ClearAll();
    }

    /// <summary>
    /// 获得数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    public T Get<T>(string key)
    {
        // Only these three types skip JSON, so any other T, bool included, takes the string path.
        if (typeof(T) == typeof(string) || typeof(T) == typeof(int) || typeof(T) == typeof(float))
        {
            return _dataMemory.Get<T>(key);
        }
        else
        {
            string jsonStr = _dataMemory.Get<string>(key);
            // A missing or empty entry returns default(T), which is null for classes and
            // zero-filled for structs.
            if (string.IsNullOrEmpty(jsonStr))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(jsonStr);
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void Set<T>(string key, T value)
    {
        if (typeof(T) == typeof(string) || typeof(T) == typeof(int) || typeof(T) == typeof(float))
        {
            _dataMemory.Set(key, value);
        }
        else
        {
            // For example, a List<int> holding 1 and 2 is stored as the string [1,2] and read back
            // by Get with the same T.
            _dataMemory.Set(key, JsonConvert.SerializeObject(value));
        }
    }
}
