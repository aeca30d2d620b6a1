/*
 * Runs the red packet timer and holds the red balance, which is loaded from and saved to DataMgr.
 * While no red view is showing and the game is not paused, a packet comes due every ten seconds.
 * If IsRedActive is set, the packet opens ViewRed; otherwise CheckRedAnim may play a flying
 * animation toward nodeRedBtn. ViewRed sets isShowingRed, IsRedActive and IsHaveRed as the player
 * opens or closes it, and these decide what the next tick does.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RedMgr : MonoSingleton<RedMgr>
{
    /// <summary>
    /// Seconds between packets, counted only while the game is unpaused and no red view is open.
    /// </summary>
    private int time_cd = 10;
    public Transform nodeRedBtn;

    private float timer;

    public int Red { get; private set; }

    private bool _isRedActive = true;

    public bool IsRedActive
    {
        get
        {
            return _isRedActive;
        }
        set
        {
            _isRedActive = value;
            // Every assignment broadcasts ChangeRedActive, even when the value does not change.
            EventCenter.Broadcast(EventType.ChangeRedActive);
        }
    }
    public bool isShowingRed;

    public bool IsHaveRed;

    private void Awake()
    {
        Red = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.RED);
    }
    // Update is called once per frame
    void Update()
    {
        if (!isShowingRed)
        {
            if (!MonoSingleton<GameMgr>.Instance.Pause)
            {
                timer += Time.deltaTime;
                if (timer >= time_cd)
                {
                    // The timer restarts from zero, so any time beyond ten seconds is dropped.
                    timer = 0;
                    IsHaveRed = true;
                    if (IsRedActive)//可见 点击领取 展示信息
                    {
                        if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE4_RED_SHOW) == 0)
                        {
                            UMMgr.UMEvent("guide", "4_redShow");
                            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE4_RED_SHOW, 1);
                        }
                        // This is set before the view opens, so Update stops counting until a
                        // ViewRed close clears it.
                        isShowingRed = true;
                        AdMgr.HideBannerAd();
                        MonoSingleton<AudioMgr>.Instance.PlayAudio("HongBaoLaiLa");
                        NormalSingleton<UIMgr>.Instance.Show(RedConst.VIEW_RED_PATH);
                        NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewRed>(true).InitDesc();
                    }
                    else//不可见 直接动画领取
                    {
                        CheckRedAnim();
                    }
                }
            }
        }
    }

    

    #region 红包及飞金币
    /// <summary>
    /// 飞金币
    /// </summary>
    private void CheckRedAnim()
    {
        // The flying animation plays only while Red is below 14847; at or above that, the tick
        // only sets IsHaveRed.
        if (Red < 14847)
        {
            //RedAnim
            GameObject go = NormalSingleton<PoolMgr>.Instance.OutPool(RedConst.POOL_RED_ANIM, transform);
            MonoSingleton<AudioMgr>.Instance.PlayAudio("HongBaoLaiLa");
            go.GetComponent<NodeRedAnim>().Play(nodeRedBtn, () =>
            {
                IsRedActive = false;
            });
        }
    }
    /// <summary>
    /// 红包变化
    /// </summary>
    /// <param name="num"></param>
    public void ChangeRed(int num)
    {
        // The views show Red divided by 100 with the yuan label, so 1235 reads 12.35.
        if (num > 0)
        {
            Red += num;
        }
        else
        {
            // A deduction that would go below zero is refused: Red 50 with num -60 stays 50, while
            // -50 spends it all. The value is still saved and broadcast.
            if (Red + num >= 0)
            {
                Red += num;
            }
            else
            {
                Debug.LogWarning("red不足");
            }
        }
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.RED, Red);
        EventCenter.Broadcast(EventType.ChangeRed);
    }

    /// <summary>
    /// 获取RedAD红包数值
    /// </summary>
    /// <returns></returns>
    public int GetRedByRedAdCount()
    {
        int result = 0;
        int index = NormalSingleton<DataMgr>.Instance.Get<int>(RedConst.KEY_AD_RED_COUNT);
        // The saved ad red counter picks the config row, and once it passes the last row each
        // packet is worth 1.
        if (index >= NormalSingleton<ConfigDataMgr>.Instance.list_red.Count)
        {
            result = 1;
        }
        else
        {
            DataRed data = NormalSingleton<ConfigDataMgr>.Instance.list_red[index];
            // Random.Range with ints excludes the upper bound, so the +1 makes max reachable; min
            // 30 and max 50 give 30 to 50.
            result = UnityEngine.Random.Range(data.min, data.max + 1);
        }
        return result;
    }

    public void AddRedAdCount()
    {
        int count = NormalSingleton<DataMgr>.Instance.Get<int>(RedConst.KEY_AD_RED_COUNT);
        count++;
        NormalSingleton<DataMgr>.Instance.Set<int>(RedConst.KEY_AD_RED_COUNT, count);
    }
    #endregion
}
