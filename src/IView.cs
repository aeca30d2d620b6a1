/// <summary>
/// 界面接口，UIMgr通过它管理界面的生命周期
/// </summary>
public interface IView
{
    void InitUI();
    void InitBtn();
    void RegisterEvent();
    void Init();
    /// <summary>
    /// The flag defaults to false, so callers that omit it get the implementing view's ordinary
    /// show path.
    /// </summary>
    void Show(bool isFristInit = false);
    void Hide();
}
