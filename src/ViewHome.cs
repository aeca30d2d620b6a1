/*
 * Runs the main game screen. It binds the top bar to the asset and rank managers through change
 * events, drives the new-player guide from the stored guide index, and spawns a flying bonus on a
 * countdown. Update decrements timer only while the game is not paused; at zero, showFlyEgg sends
 * the flyer along the points gathered by InitFlyPos. Finishing that path or clicking the flyer
 * resets timer to GameConst.FLY_CD. CheckGuide pauses the game for guide steps 0 to 5 and unpauses
 * it at step 6.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// 游戏主页界面
/// </summary>
[BindPrefab(Paths.VIEW_HOME)]
public class ViewHome : ViewBase
{
    TextMeshProUGUI tmp_coin;
    TextMeshProUGUI tmp_gem;
    TextMeshProUGUI tmp_rank;
    Image img_rank;

    Image EXP_bar;  //兑换奖励Bar

    GameObject fly; //飞行爱心
    Vector3[] array_fly_pos;    //飞行点


    void Awake()
    {
        //初始化友盟
        UMMgr.SetLog(true);
        UMMgr.Init();

        //播放大厅背景音乐
        MonoSingleton<AudioMgr>.Instance.PlayAudio("kong");
        // Keeps the screen awake for the whole session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Runs in Awake so the fly points exist before Update can call showFlyEgg.
        InitFlyPos();
    }


    public override void InitUI()
    {
        tmp_coin = Util.Get("NodeTop/img_coinbg/tmp_coin").Tmp;
        tmp_gem = Util.Get("NodeTop/img_gembg/tmp_gem").Tmp;
        tmp_rank = Util.Get("NodeTop/img_rankbg/tmp_rank").Tmp;
        img_rank = Util.Get("NodeTop/img_rankbg/img_coin").Img;
        EXP_bar = Util.Get("NodeTop/rankBar/img_bar").Img;

        //红包按钮缩放
        Util.Get("NodeTop/btn_rank").Trans.DOScale(Vector3.one * 1.15f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InQuart);
    }

    public override void InitBtn()
    {
        Util.Get("NodeTop/btn_rank").AddListener(ClickRank);
        Util.Get("NodeTop/img_rankbg/btn_rank").AddListener(ClickRank);
        Util.Get("NodeTop/img_gembg/btn_freegem").AddListener(ClickFreeGem);
        Util.Get("NodeTop/btn_fly").AddListener(ClickFly);
    }


    public override void Init()
    {
        RefreshCoin();
        RefreshGem();
        RefreshRank();
        RefreshEXPBar();

        // Called here for the stored index, and again on every GUIDE_INDEX_CHANGE event.
        CheckGuide();
    }


    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeCoin, RefreshCoin);
        EventCenter.AddListener(EventType.ChangeGem, RefreshGem);
        EventCenter.AddListener(EventType.ChangeEXP, RefreshEXPBar);
        EventCenter.AddListener(EventType.ChangeRank, RefreshRank);

        EventCenter.AddListener(EventType.GUIDE_INDEX_CHANGE, CheckGuide);
    }


    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeCoin, RefreshCoin);
        EventCenter.RemoveListener(EventType.ChangeGem, RefreshGem);
        EventCenter.RemoveListener(EventType.ChangeEXP, RefreshEXPBar);
        EventCenter.RemoveListener(EventType.ChangeRank, RefreshRank);

        EventCenter.RemoveListener(EventType.GUIDE_INDEX_CHANGE, CheckGuide);
    }



    #region 新手引导

    public void CheckGuide()
    {
        int index = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE_INDEX);

        // Steps 0 to 5 each keep the game paused, step 6 unpauses it, and indexes above 6 change
        // nothing.
        if (index < 6)
        {
            MonoSingleton<GameMgr>.Instance.SetPause(true);
        }
        switch (index)
        {
            case 0:
                NormalSingleton<UIMgr>.Instance.ShowGuideAtPos(Util.Get("NodeBtnArray/btn_fastBuy").Trans, Util.Get("NodeBtnArray/btn_fastBuy").RectTrans.sizeDelta,"点击购买一个植物");
                break;
            case 1:
                NormalSingleton<UIMgr>.Instance.ShowGuideAtPos(Util.Get("NodeBtnArray/btn_fastBuy").Trans, Util.Get("NodeBtnArray/btn_fastBuy").RectTrans.sizeDelta, "再点一次");
                break;
            case 2:
                // Steps 2 and 3 drag a hand between cells and need at least two entries in each
                // list_Cells they read. Step 4 hides that hand before the next highlight.
                NormalSingleton<UIMgr>.Instance.ShowHandGuide(MonoSingleton<NodeCellBackArray>.Instance.list_Cells[0].transform, MonoSingleton<NodeCellBackArray>.Instance.list_Cells[1].transform, "拖动合成一棵新植物",260,130);
                break;
            case 3:
                NormalSingleton<UIMgr>.Instance.ShowHandGuide(MonoSingleton<NodeCellBackArray>.Instance.list_Cells[1].transform, MonoSingleton<NodeCellFrontArray>.Instance.list_Cells[1].transform, "移动植物到这里",130,300);
                break;
            case 4:
                NormalSingleton<UIMgr>.Instance.HideHand();
                NormalSingleton<UIMgr>.Instance.ShowGuideAtPos(Util.Get("NodeBtnArray/btn_fastBuy").Trans, Util.Get("NodeBtnArray/btn_fastBuy").RectTrans.sizeDelta, "购买更多植物抵御僵尸的进攻");
                break;
            case 5:
                NormalSingleton<UIMgr>.Instance.ShowGuideAtPos(Util.Get("NodeBtnArray/btn_fastBuy").Trans, Util.Get("NodeBtnArray/btn_fastBuy").RectTrans.sizeDelta, "购买更多植物抵御僵尸的进攻");
                break;
            case 6:
                NormalSingleton<UIMgr>.Instance.HideGuide();
                MonoSingleton<GameMgr>.Instance.SetPause(false);
                break;
            default:
                break;
        }
    }

    #endregion


    void ClickRank()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_CHANGE_OF_RANK, 0, false);
    }


    /// <summary>
    /// 点击免费领爱心
    /// </summary>
    void ClickFreeGem()
    {
        if (NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount > 0)
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_FREE_GEM, 0, false);
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日次数已用尽", true);
        }
    }


    /// <summary>
    /// 点击飞行爱心
    /// </summary>
    void ClickFly()
    {
        // Taking the flyer stops its flight, hides it and restarts the 100 s countdown before the ad
        // view opens.
        timer = GameConst.FLY_CD;
        // Killing the path tween skips its OnComplete, so for this flight timer is reset only
        // here.
        fly.transform.DOKill();
        fly.transform.localPosition = array_fly_pos[0];
        fly.SetActive(false);
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_AS, 0, false);
    }



    /// <summary>
    /// 刷新金币
    /// </summary>
    void RefreshCoin()
    {
        tmp_coin.text = Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.Coin);
    }


    /// <summary>
    /// 刷新红心
    /// </summary>
    void RefreshGem()
    {
        tmp_gem.text = Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.Gem);
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    void RefreshRank()
    {
        tmp_rank.text = NormalSingleton<CensusMgr>.Instance.DataRank.name;
        // Rank icons change every six levels: levels 1 to 6 load image 0, 7 to 12 load image 1,
        // and level 13 loads image 2.
        img_rank.overrideSprite = NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_RANK + ((NormalSingleton<CensusMgr>.Instance.DataRank.lv - 1) / 6));
        img_rank.SetNativeSize();
    }


    /// <summary>
    /// 刷新兑换奖励
    /// </summary>
    void RefreshEXPBar()
    {
        float num = NormalSingleton<CensusMgr>.Instance.EXP / NormalSingleton<CensusMgr>.Instance.DataRank.NextExp;
        // The ratio is capped at 1. The rank button is shown (alpha 1) only when the bar is full
        // and is otherwise fully transparent.
        num = num > 1 ? 1 : num;
        EXP_bar.fillAmount = num;
        Util.Get("NodeTop/btn_rank").Trans.GetComponent<CanvasGroup>().alpha = EXP_bar.fillAmount >= 1 ? 1 : 0;
    }


    /// <summary>
    /// 初始化飞行爱心
    /// </summary>
    private void InitFlyPos()
    {
        fly = Util.Get("NodeTop/btn_fly").Go;

        // Every child of NodeFlyPos becomes one path point, in child order. The first point is
        // also the start and reset position, so at least one child is required.
        array_fly_pos = new Vector3[Util.Get("NodeTop/NodeFlyPos").Trans.childCount];
        for (int i = 0; i < Util.Get("NodeTop/NodeFlyPos").Trans.childCount; i++)
        {
            array_fly_pos[i] = Util.Get("NodeTop/NodeFlyPos").Trans.GetChild(i).transform.localPosition;
        }
    }


    /// <summary>
    /// 展示飞行爱心
    /// </summary>
    public void showFlyEgg()
    {
        fly.SetActive(true);
        fly.transform.localPosition = array_fly_pos[0];
        // Any running tween is killed before the new one starts, so two paths never drive the
        // flyer at once.
        fly.transform.DOKill();
        // The path takes 25 seconds at constant speed through the points. On completion the flyer
        // returns to the first point and hides, and the countdown restarts.
        fly.transform.DOLocalPath(array_fly_pos, 25, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear).OnComplete(() => {
            timer = GameConst.FLY_CD;
            fly.transform.localPosition = array_fly_pos[0];
            fly.SetActive(false);
        });
    }


    /// <summary>
    /// Starts at the full cooldown, so the first flyer appears after FLY_CD seconds of unpaused
    /// play.
    /// </summary>
    private float timer = GameConst.FLY_CD;

    void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause) return;

        // Once timer drops to zero or below it stops counting. No new flyer spawns until the
        // flight ends or the flyer is clicked and timer is reset.
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                showFlyEgg();
            }
        }
    }



    private void CheckDanger()
    {
        List<NodeEnemy> list = MonoSingleton<EnemyGenerator>.Instance.list_Enemies;
    }
}
