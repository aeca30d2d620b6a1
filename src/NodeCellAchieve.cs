/*
 * Shows one achievement row, with progress from CensusMgr against the target count and a claim
 * button that pays the gem reward. After a claim the row hides once CensusMgr reports everything
 * claimed for that level, and otherwise it reloads the achievement for the same level.
 */
using UnityEngine;
/// <summary>
/// 成就节点
/// </summary>
public class NodeCellAchieve : UIUtilBase
{
    private DataAchieve data;
    private int curCount;

    private void Awake()
    {
        Util.Get("btn_claim").AddListener(ClickClaim);
    }

    public void Init(int lv)
    {
        data = NormalSingleton<CensusMgr>.Instance.GetAchieveByLv(lv);
        RefreshShow();
    }

    public void Refresh()
    {
        if (data.lv == 2)
        {
            Debug.Log("刷新");
        }
        // The same lv is read again, so the row shows whatever CensusMgr returns after a claim.
        Init(data.lv);
    }

    private void RefreshShow()
    {
        curCount = NormalSingleton<CensusMgr>.Instance.GetSumGetCount(data);
        if (data.lv == 2)
        {
            Debug.Log(curCount);
        }
        Util.Get("btn_claim").SetActive(curCount >= data.count);
        Util.Get("tmp_do").SetActive(curCount < data.count);
        Util.Get("tmp_desc").Tmp.text = data.des;
        Util.Get("btn_claim/tmp_reward").Tmp.text = data.reward.ToString();
        Util.Get("img_barbg/tmp_bar").Tmp.text = string.Format("{0}/{1}", curCount, data.count);
        // Float division gives the bar fill, so 3 of 10 fills 0.3.
        Util.Get("img_barbg/img_bar").Img.fillAmount = (float)curCount / (float)data.count;
    }

    private void ClickClaim()
    {
        NormalSingleton<AssetMgr>.Instance.ChangeGem(data.reward);
        NormalSingleton<CensusMgr>.Instance.ChangeAchieveClaimedCount(data.lv);
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward");
        if (NormalSingleton<CensusMgr>.Instance.IsAchieveClaimedAll(data.lv))
        {
            gameObject.SetActive(false);
        }
        else
        {
            Refresh();
        }
    }
}
