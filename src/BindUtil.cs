/*
 * Maps a prefab path to the Type of the script that drives it, in one static dictionary shared by
 * every caller. Bind registers a pair; GetType looks a path up, and for an unbound path it logs an
 * error and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 预制体路径和界面脚本的绑定表
/// </summary>
public class BindUtil
{
    private static Dictionary<string, Type> _prefabAndScriptMap = new Dictionary<string, Type>();

    public static void Bind(string path, Type type)
    {
        // Assigning through the indexer means binding the same path again replaces the earlier
        // type instead of throwing.
        _prefabAndScriptMap[path] = type;
    }

    public static Type GetType(string path)
    {
        if (_prefabAndScriptMap.ContainsKey(path))
        {
            return _prefabAndScriptMap[path];
        }
        Debug.LogError("当前路径未绑定脚本：" + path);
        return null;
    }
}
