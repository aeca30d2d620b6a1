/*
 * Lazily finds or creates one T per closed generic type and caches it in a static field. Because
 * Unity's == treats a destroyed object as null, a destroyed instance is searched for or recreated
 * on the next access.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例基类。Instance取场景中已有的那个，没有时新建一个以T命名的物体并挂上T。
/// 基类不声明Awake，子类可以各自声明私有的Awake。
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
