/*
 * Grants a reward and shows it in a confirm dialog. The grant happens inside Init, as the dialog
 * opens. Closing and confirming both just close the view, so the asset is given even if the player
 * dismisses it.
 */
using UnityEngine;

[BindPrefab(Paths.VIEW_ASSET_CONFIRM)]
public class ViewAssetConfirm : ViewBase
{
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_confirm").AddListener(ClickClose);
    }

    /// <summary>
    /// The type picks both the icon and what is granted. Type 0 is coins, type 1 gems, and types 2
    /// to 4 each add one free use of the AS, auto-compose or 5x reward boost. Any other type hides
    /// every icon, grants nothing and leaves the count text unchanged.
    /// </summary>
    public void Init(int type, int count)
    {
        Debug.Log("二次确认");
        Util.Get("node/img_coin").SetActive(type == 0);
        Util.Get("node/img_gem").SetActive(type == 1);
        Util.Get("node/img_AS").SetActive(type == 2);
        Util.Get("node/img_Automatic").SetActive(type == 3);
        Util.Get("node/img_Rewardx5").SetActive(type == 4);
        switch (type)
        {
            case 0:
                // The count is scaled by the current rank's offline income times 0.3. For example,
                // a count of 10 with an offlineMoney of 1000 grants 3000 coins.
                var coinCount = count * NormalSingleton<CensusMgr>.Instance.DataRank.offlineMoney * 0.3f;
                NormalSingleton<AssetMgr>.Instance.ChangeCoin(coinCount);
                Util.Get("node/tmp_count").Tmp.text = "x" + Tool.GetNumStr(coinCount);
                MonoSingleton<AudioMgr>.Instance.PlayAudio("claimsuns", 1, false);
                break;
            case 1:
                NormalSingleton<AssetMgr>.Instance.ChangeGem(count);
                Util.Get("node/tmp_count").Tmp.text = string.Format("x{0}", count);
                MonoSingleton<AudioMgr>.Instance.PlayAudio("claimgems", 1, false);
                break;
            case 2:
                NormalSingleton<AssetMgr>.Instance.AddFreeASCount();
                Util.Get("node/tmp_count").Tmp.text = string.Format("x{0}", 1);
                break;
            case 3:
                NormalSingleton<AssetMgr>.Instance.AddFreeAutomaticCount();
                Util.Get("node/tmp_count").Tmp.text = string.Format("x{0}", 1);
                break;
            case 4:
                NormalSingleton<AssetMgr>.Instance.AddFreeRewardx5Count();
                Util.Get("node/tmp_count").Tmp.text = string.Format("x{0}", 1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Grants an exact coin amount, as used by the coin box, with no scaling by rank.
    /// </summary>
    public void Init(double count)
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("claimsuns", 1, false);
        Util.Get("node/img_coin").SetActive(true);
        Util.Get("node/img_gem").SetActive(false);
        Util.Get("node/img_AS").SetActive(false);
        Util.Get("node/img_Rewardx5").SetActive(false);
        Util.Get("node/img_Automatic").SetActive(false);
        NormalSingleton<AssetMgr>.Instance.ChangeCoin(count);
        Util.Get("node/tmp_count").Tmp.text = "x" + Tool.GetNumStr(count);
    }

    private void ClickClose()
    {
        Close();
    }
}
