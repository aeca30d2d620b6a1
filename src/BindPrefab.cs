using System;

/// <summary>
///     预制体属性绑定
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class BindPrefab : Attribute
{
    /// <summary>
    /// Path is the prefab path that InitCustomAttributes hands to BindUtil.Bind for the decorated
    /// class.
    /// </summary>
    public BindPrefab(string path)
    {
        Path = path;
    }

    /// <summary>
    ///     预制体路径
    /// </summary>
    public string Path { get; private set; }
}
