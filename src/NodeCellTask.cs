/*
 * Displays one daily-task row: its icon, reward icon and amount, description, and progress bar. It
 * shows either a claim button or a to-do label, depending on whether the task can be claimed. Init
 * stores the task data and draws it. For task id 3, Init also redraws the row every second until
 * the task becomes claimable. A click pays out only when the task is claimable and not yet
 * claimed. It then pays gems or coins, plays a sound, marks the task claimed, asks the parent task
 * view to check whether all tasks are claimed, and hides the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeCellTask : UIUtilBase
{
    public Sprite[] array_sp_icon;
    public Sprite[] array_sp_reawrd;

    private DataTask data;
    private void Awake()
    {
        Util.Get("btn_claim").AddListener(ClickClaim);
    }
    public void Init(DataTask data)
    {
        this.data = data;
        RefreshShow();

        if (data.id == 3)
        {

            // Clears any repeat left over from an earlier Init, so rebinding a reused row does not
            // stack timers.
            CancelInvoke();
            if (!NormalSingleton<DailyMgr>.Instance.IsDailyTaskCanClaim(3))
            {
                InvokeRepeating("RefreshShow", 0, 1);
            }
        }


    }
    public void Refresh()
    {
        RefreshShow();
    }
    private void RefreshShow()
    {

        Util.Get("img_icon").SetSprite(array_sp_icon[data.id], true);
        Util.Get("btn_claim/tmp_reward/img_reward").SetSprite(data.rewardIcon == "Stars_png" ? array_sp_reawrd[1] : array_sp_reawrd[0], true);
        Util.Get("btn_claim").SetActive(NormalSingleton<DailyMgr>.Instance.IsDailyTaskCanClaim(data.id));
        Util.Get("tmp_do").SetActive(!NormalSingleton<DailyMgr>.Instance.IsDailyTaskCanClaim(data.id));

        Util.Get("tmp_desc").Tmp.text = string.Format(data.des, data.count);
        // Star rewards show the raw number, while other rewards show the coin amount that
        // GetCoinByTime derives from the reward value.
        Util.Get("btn_claim/tmp_reward").Tmp.text = data.rewardIcon == "Stars_png" ? data.reward.ToString() : Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.GetCoinByTime(data.reward));
        Util.Get("img_barbg/tmp_bar").Tmp.text = string.Format("{0}/{1}", NormalSingleton<DailyMgr>.Instance.GetDailyTaskCurCount(data.id), data.count);
        // Multiplying by 1.0f makes the division floating point, so 3 of 10 gives a fill of 0.3
        // rather than 0.
        Util.Get("img_barbg/img_bar").Img.fillAmount = NormalSingleton<DailyMgr>.Instance.GetDailyTaskCurCount(data.id) * 1.0f / data.count;
    }


    private void ClickClaim()
    {

        if (NormalSingleton<DailyMgr>.Instance.IsDailyTaskCanClaim(data.id) && !NormalSingleton<DailyMgr>.Instance.IsDailyTaskClaimed(data.id))
        {
            switch (data.rewardIcon)
            {
                case "Stars_png":
                    NormalSingleton<AssetMgr>.Instance.ChangeGem((int)data.reward);
                    break;

                case "money_png":
                    NormalSingleton<AssetMgr>.Instance.ChangeCoin(NormalSingleton<AssetMgr>.Instance.GetCoinByTime(data.reward));
                    break;

                default:
                    break;
            }

            MonoSingleton<AudioMgr>.Instance.PlayAudio("reward", 1, false);
            NormalSingleton<DailyMgr>.Instance.ChangeDailyTaskClaimState(data.id);
            // The parent is looked up while this row is still active.
            GetComponentInParent<ViewTask>().CheckTaskClaimedAll();
            gameObject.SetActive(false);
        }
    }


}
