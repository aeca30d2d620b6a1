/*
 * Shows the withdrawal record popup with its title and empty-state text, and closes it from the
 * close button.
 */
using UnityEngine;

/// <summary>
/// 提现记录
/// </summary>
[BindPrefab(RedConst.VIEW_TXJL_PATH)]
public class ViewTXJL : ViewBase
{
    public override void InitUI()
    {
        Util.Get("panel/text_title").Text.text = string.Format("{0}记录", GameConst.RED_tixian);
        Util.Get("panel/node_empty/text_01").Text.text = "哎呀，还没有相关数据哟~";
    }

    public override void InitBtn()
    {
        Util.Get("panel/btn_img_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        Close();
    }
}
