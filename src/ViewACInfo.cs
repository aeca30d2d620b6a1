/// <summary>
/// 活动说明界面
/// </summary>
[BindPrefab(ActivityConst.PATH_VIEW_AC_INFO)]
public class ViewACInfo : ViewBase
{
    public override void InitBtn()
    {
        //注册关闭点击监听
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void ClickClose()
    {
        Close();
    }
}
