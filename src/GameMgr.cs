using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class GameMgr : MonoSingleton<GameMgr>
{
    public int BulletType = 0;
    #region 游戏倍率
    public int AS { get; private set; } = 1;
    public int RewardRatio { get; private set; } = 1;
    public float AtkCDRatio = 2;
    public float EXPRatio = 3;
    public float MSRatio = 3;
    public bool Pause { get; private set; }
    #endregion

    #region 基本信息
    /// <summary>
    /// 最大攻击次数
    /// </summary>
    public int MaxAttackCount = 1;
    /// <summary>
    /// 敌人波次进攻间隔
    /// </summary>
    public int EnemyWaveCD = 6;

    #endregion



    private float timer_online;
    private float timer_exit;
    private float timer_superCompose;

    /// <summary>
    /// 是否获得过3倍掉落
    /// </summary>
    public bool IsRewardWave = false;
    /// <summary>
    /// 是否满足随机合成的条件
    /// </summary>
    public bool IsCanSuperCompose = false;
    public void Init()
    {
        loginTime = Tool.GetCurTime();
        Invoke("CheckOutLine", 2.5f);
        StartCoroutine("RequestCfg");
    }
    //设置加速
    public void ASUP()
    {
        AS = 2;
    }
    public void AsDown()
    {
        AS = 1;
    }

    //设置奖励倍率
    public void Rewardx5()
    {
        RewardRatio = 5;
    }
    public void RewardNormal()
    {
        RewardRatio = 1;
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void SetPause(bool state)
    {
        Pause = state;
        EventCenter.Broadcast(EventType.Pause);
    }




    /// <summary>
    /// 检测离线情况
    /// </summary>
    private void CheckOutLine()
    {
        int guideIndex = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE_INDEX);
        if (guideIndex < 6)
        {
            return;
        }
        int time = Tool.GetCurTime() - NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TIMER_EXIT);

        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TIMER_EXIT, Tool.GetCurTime());
        Debug.Log(time);
        if (time >= 60)
        {
            //离线收益=离线时间/3600s*每小时离线收益
            double income = time / 3600f * NormalSingleton<CensusMgr>.Instance.DataRank.offlineMoney;
            int hour = (int)(time / 3600f);
            hour = hour > 5 ? 5 : hour;
            UIMgr.Instance.Show(Paths.VIEW_OUTLINE);
            UIMgr.Instance.ViewParent.GetComponentInChildren<ViewOutline>().Init(income, hour);
        }
    }

    /// <summary>
    /// 延迟触发激励广告奖励回调
    /// </summary>
    public void ShowReward()
    {
        Invoke("AdReward", 0.2f);
    }
    private void AdReward()
    {
        AdMgr.RewardAdCallBack();
    }


    private void Update()
    {
        if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
        {
            Debug.Log("退出游戏");
        }
        RefreshOnlinTime();
        RefreshExitTime();
        RefershSuperComposeTime();

    }

    /// <summary>
    /// 刷新在线时长
    /// </summary>
    private void RefreshOnlinTime()
    {
        timer_online += Time.deltaTime;
        if (timer_online >= 1)
        {
            timer_online = 0;
            NormalSingleton<DailyMgr>.Instance.ChangeDailyOnLineTime(1);
        }
    }
    private void RefershSuperComposeTime()
    {
        if (!IsCanSuperCompose)
        {
            timer_superCompose += Time.deltaTime;
            if (timer_superCompose >= GameConst.SUPER_COMPOSE_CD)
            {
                timer_superCompose = 0;
                IsCanSuperCompose = true;
            }
        }

    }
    private void RefreshExitTime()
    {
        timer_exit += Time.deltaTime;
        if (timer_exit >= 10)
        {
            timer_exit = 0;
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TIMER_EXIT, Tool.GetCurTime());
        }
    }
    int loginTime;
    private void OnApplicationPause(bool pause) //暂停应用程序时回调
    {
        if (pause)
        {
            int durTime = Tool.GetCurTime() - loginTime;
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DUR_TIME, NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DUR_TIME) + durTime);
            StartCoroutine("RequestPing");
            Debug.Log("进入后台_pause");
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TIMER_BACKGROUND, Tool.GetCurTime());
            TalkingDataPlugin.SessionStoped();
        }
        else
        {
            timer_exit = 0;
            loginTime = Tool.GetCurTime();
            NormalSingleton<DailyMgr>.Instance.ChangeTSLogin();
            if (Tool.GetCurTime() - NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TIMER_BACKGROUND) >= 90)
            {
                AdMgr.ShowKaiPing();
            }
            Invoke("CheckOutLine", 2f);
            Debug.Log("进入前台_pause");
            TalkingDataPlugin.SessionStarted("YOUR_TALKINGDATA_APP_ID", "TalkingData");
        }

    }
    private void OnApplicationFocus(bool focus)   //有焦点时回调
    {
        if (focus)
        {
            Debug.Log("进入前台_focus");
        }
        else
        {
            Debug.Log("进入后台_focus");
        }
    }

    /// <summary>
    /// 请求服务器配置
    /// </summary>
    /// <returns></returns>
    IEnumerator RequestCfg()
    {
        int resid = GameConst.COMPANY_LOCAL_ID;
        string device = SystemInfo.deviceUniqueIdentifier;
        int os = 0;
#if UNITY_EDITOR
        os = 0;
#endif
        string ua = Tool.getBase64ByString(SystemInfo.deviceModel);
        string version = GameConst.VERSION;
        int level = NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv;
        int adv = AdMgr.GetSumRewardAdCount();
        int ins = AdMgr.GetSumInterAdCount();
        Uri uri = new Uri(string.Format("http://api.example/api/cfg.php?id={0}&device={1}&ua={2}&os={3}&version={4}&level={5}&adv={6}&ins={7}", resid, device, ua, os, version, level, adv, ins));
        UnityWebRequest webRequest = UnityWebRequest.Get(uri);
        Debug.Log(uri);
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-cfg");
            Debug.LogError(webRequest.error);
        }
        else
        {
            Debug.Log("请求成功-cfg");
            Debug.Log(webRequest.downloadHandler.text);
            var request = JsonConvert.DeserializeObject<CfgRequest>(webRequest.downloadHandler.text);

            NormalSingleton<DailyMgr>.Instance.Init();
        }
        webRequest.Dispose();
    }
    /// <summary>
    /// 向服务器上报玩家数据
    /// </summary>
    /// <returns></returns>
    IEnumerator RequestPing()
    {
        int resid = GameConst.COMPANY_LOCAL_ID;
        string device = SystemInfo.deviceUniqueIdentifier;
        int os = 0;
#if UNITY_EDITOR
        os = 0;
#endif
        string ua = Tool.getBase64ByString(SystemInfo.deviceModel);
        string version = GameConst.VERSION;
        double gold = NormalSingleton<AssetMgr>.Instance.Coin;
        int level = NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv;
        int adv = AdMgr.GetSumRewardAdCount();
        int ins = AdMgr.GetSumInterAdCount();
        int turn = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_TURNTABLE);
        int mm = MonoSingleton<RedMgr>.Instance.Red;
        int durdt = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_LOGIN_DAY);
        int durtime = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DUR_TIME);
        string channel = "tt";

        int diamond = NormalSingleton<AssetMgr>.Instance.Gem;
        Uri uri = new Uri(string.Format("http://api.example/api/ping.php?id={0}&device={1}&ua={2}&os={3}&version={4}&gold={5}&level={6}&adv={7}&ins={8}&turn={9}&mm={10}&durdt={11}&durtime={12}&channel={13}&diamond={14}", resid, device, ua, os, version, Tool.GetNumStr(gold), level, adv, ins, turn, mm, durdt, durtime, channel, diamond));
        UnityWebRequest webRequest = UnityWebRequest.Get(uri);
        Debug.Log(uri);
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-ping");
            Debug.LogError(webRequest.error);
        }
        else
        {
            Debug.Log("请求成功-ping");
            Debug.Log(webRequest.downloadHandler.text);
        }
        webRequest.Dispose();
    }
}

public class CfgRequest
{
    public int errno { get; set; }
    public string errmsg { get; set; }
    public CfgData data { get; set; } 
}
public class CfgData
{
    public int server_ts { get; set; }
    public int server_dt { get; set; }
    public Dictionary<string, int> ext { get; set; }

}
