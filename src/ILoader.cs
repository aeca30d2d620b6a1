/*
 * Declares loading, by path string, of prefabs (optionally under a parent), text assets and
 * sprites.
 */
using UnityEngine;

/// <summary>
/// 资源加载接口
/// </summary>
public interface ILoader
{
    GameObject LoadPrefab(string path, Transform parent = null);
    TextAsset LoadText(string path);
    Sprite LoadImage(string path);
}
