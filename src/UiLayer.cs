/// <summary>
/// 界面层级
/// </summary>
public enum UiLayer
{
    Bottom
}
