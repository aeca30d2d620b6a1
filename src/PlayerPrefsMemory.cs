/*
 * Implements IDataMemory over Unity PlayerPrefs, picking the PlayerPrefs call by comparing
 * typeof(T) with string, int and float. Missing keys read as an empty string or zero.
 */
using UnityEngine;

/// <summary>
/// 用PlayerPrefs存储数据，只支持string、int、float
/// </summary>
public class PlayerPrefsMemory : IDataMemory
{
    public T Get<T>(string key)
    {
        // Boxing default(T) lets the single cast at the end serve every branch. For an unsupported
        // type, that cast returns default(T), which is null for reference types, after the error
        // is logged.
        object value = default(T);
        if (typeof(T) == typeof(string))
        {
            value = PlayerPrefs.GetString(key, "");
        }
        else if (typeof(T) == typeof(int))
        {
            value = PlayerPrefs.GetInt(key, 0);
        }
        else if (typeof(T) == typeof(float))
        {
            value = PlayerPrefs.GetFloat(key, 0);
        }
        else
        {
            Debug.LogError("PlayerPrefs不支持的类型：" + typeof(T));
        }
        return (T)value;
    }

    public void Set<T>(string key, T value)
    {
        if (typeof(T) == typeof(string))
        {
            // T cannot be cast straight to string or int, so each value goes through object; the
            // typeof check ensures that the unboxing or cast succeeds.
            PlayerPrefs.SetString(key, (string)(object)value);
        }
        else if (typeof(T) == typeof(int))
        {
            PlayerPrefs.SetInt(key, (int)(object)value);
        }
        else if (typeof(T) == typeof(float))
        {
            PlayerPrefs.SetFloat(key, (float)(object)value);
        }
        else
        {
            Debug.LogError("PlayerPrefs不支持的类型：" + typeof(T));
        }
    }

    public void Clear(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void ClearAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
