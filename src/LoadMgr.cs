using UnityEngine;
/// <summary>
/// 文件加载管理器
/// </summary>
public class LoadMgr : NormalSingleton<LoadMgr> {
    /// <summary>
    /// Every load is forwarded to the loader chosen in the constructor. Swapping it changes the
    /// source for all callers.
    /// </summary>
    private ILoader _loader;
    public LoadMgr() {
        _loader = new ResourceLoader();
    }
    /// <summary>
    /// 加载预制体
    /// </summary>
    /// <param name="path"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public GameObject LoadPrefab(string path, Transform parent = null) {
        return _loader.LoadPrefab(path, parent);
    }
    /// <summary>
    /// 加载文本
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public TextAsset LoadText(string path) {
        return _loader.LoadText(path);
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Sprite LoadImage(string path) {
        return _loader.LoadImage(path);
    }
}
