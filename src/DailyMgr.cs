/*
 * Holds per-day counters in DataMgr and resets them when the local calendar date changes.
 * CheckNewDay runs from Init and ChangeTSLogin, and compares the stored last-login timestamp,
 * taken as a local date, with today. When the date differs, StartNewDay stamps the current time,
 * refills the daily counts, clears task progress and claims, resets the gift-pack and sign-in
 * states, broadcasts the matching events, and calls ActivityMgr.FirstLogin. Task progress is read
 * from compose, ad and online-second counters, and claims from a per-task dictionary. The sign-in
 * day index and the novice pack state are not part of this reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每日数据管理器：每日次数、每日任务、七日签到、在线时长和礼包。
/// A new day starts when the local date differs from the date of the last login.
/// </summary>
public class DailyMgr : NormalSingleton<DailyMgr>
{
    //每日任务id
    private const int TASK_COMPOSE = 1;
    /// <summary>
    /// Ids passed to GetDailyTaskCurCount pick which counter gives the task's progress.
    /// </summary>
    private const int TASK_AD = 2;
    private const int TASK_ONLINE = 3;

    /// <summary>
    /// 初始化：检测是否跨天
    /// </summary>
    public void Init()
    {
        CheckNewDay();
    }

    /// <summary>
    /// 回到前台时检测是否跨天
    /// </summary>
    public void ChangeTSLogin()
    {
        CheckNewDay();
    }

    private void CheckNewDay()
    {
        int tsLastLogin = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TS_LAST_LOGIN_DAY);
        // The stored seconds are taken as Unix time and compared by local date, not by elapsed
        // time. Playing at 23:59 and again at 00:01 therefore starts a new day. A stored 0 is the
        // Unix epoch, which is never today.
        DateTime lastDay = DateTimeOffset.FromUnixTimeSeconds(tsLastLogin).LocalDateTime.Date;
        if (lastDay != DateTime.Now.Date)
        {
            StartNewDay();
        }
    }

    /// <summary>
    /// 新的一天：重置每日数据，开启签到
    /// </summary>
    private void StartNewDay()
    {
        Debug.Log("新的一天");
        // The stamp is written first, so any later check on the same date finds no change and does
        // not reset again.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_LAST_LOGIN_DAY, Tool.GetCurTime());
        // The total login-day count rises by one per new calendar day, not per launch.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_LOGIN_DAY, NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_LOGIN_DAY) + 1);

        //每日次数
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_LUCKY_COUNT, GameConst.MAX_LUCKY_COUNT);
        // The daily counts are set to their maximums rather than added to, so unused uses do not
        // carry over.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_FREE_GEM_COUNT, GameConst.MAX_FREE_GEM_COUNT);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_REWARD_WAVE_COUNT, GameConst.MAX_REWARD_WAVE_COUNT);

        //每日任务
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_COUNT_COMPOSE, 0);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_COUNT_AD, 0);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_ONLINE_TIME, 0);
        // A new empty dictionary wipes every task's claimed mark.
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.DAILY_TASK_RATE_DIC, new Dictionary<int, int>());

        //礼包
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_VALUE_PACK_STATE, 0);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_GIFT_PACK_STATE_AT_NOON, 0);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_GIFT_PACK_STATE_AT_NIGHT, 0);

        //签到
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.WEEKLY_SIGNIN_STATE, 0);

        // These broadcasts come after all the writes, so listeners read the reset values.
        EventCenter.Broadcast(EventType.ChangeLuckyCount);
        EventCenter.Broadcast(EventType.ChangeFreeGemCount);
        EventCenter.Broadcast(EventType.ChangeSigninState);
        EventCenter.Broadcast(EventType.ChangTaskRedState);
        EventCenter.Broadcast(EventType.ChangeLimitedTimeGiftPackRedState);

        //活动每日重置
        NormalSingleton<ActivityMgr>.Instance.FirstLogin();
    }

    #region 每日次数
    /// <summary>
    /// 今日剩余转盘次数
    /// </summary>
    public int DailyLuckyCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_LUCKY_COUNT);
        }
    }

    /// <summary>
    /// 转一次转盘
    /// </summary>
    public void ChangeDailyLuckyCount()
    {
        // Takes one turn without checking that any are left, so DailyLuckyCount needs to be tested
        // above 0 first.
        ConsumeCount(KeyConst.DAILY_LUCKY_COUNT);
        //幸运转盘总次数，上报服务器用
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_TURNTABLE, NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_TURNTABLE) + 1);
        EventCenter.Broadcast(EventType.ChangeLuckyCount);
    }

    /// <summary>
    /// 今日剩余免费钻石次数
    /// </summary>
    public int DailyFreeGemCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_FREE_GEM_COUNT);
        }
    }

    public void ChangeDailyFreeGemCount()
    {
        ConsumeCount(KeyConst.DAILY_FREE_GEM_COUNT);
        EventCenter.Broadcast(EventType.ChangeFreeGemCount);
    }

    /// <summary>
    /// 今日剩余金币尸潮次数
    /// </summary>
    public int DailyRewardWaveCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_REWARD_WAVE_COUNT);
        }
    }

    public void ChangeDailyRewardWaveCount()
    {
        ConsumeCount(KeyConst.DAILY_REWARD_WAVE_COUNT);
    }

    private void ConsumeCount(string key)
    {
        // Decrements with no floor; the count is refilled only by StartNewDay.
        NormalSingleton<DataMgr>.Instance.Set<int>(key, NormalSingleton<DataMgr>.Instance.Get<int>(key) - 1);
    }
    #endregion

    #region 七日签到
    /// <summary>
    /// 0 今日可领取，1 今日已领取
    /// </summary>
    public int WeeklySigninState
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.WEEKLY_SIGNIN_STATE);
        }
    }

    /// <summary>
    /// 下一次领取的是第几天（0~6）
    /// </summary>
    public int WeeklySigninCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.WEEKLY_SIGNIN_COUNT);
        }
    }

    /// <summary>
    /// 领取今日签到，七天一轮
    /// </summary>
    public void ChangeWeeklySigninState()
    {
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.WEEKLY_SIGNIN_STATE, 1);
        // Example: day index 6 wraps to 0. State 1 blocks a second claim until StartNewDay sets it
        // to 0, while the day index itself is never reset daily.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.WEEKLY_SIGNIN_COUNT, (WeeklySigninCount + 1) % 7);
        EventCenter.Broadcast(EventType.ChangeSigninState);
    }
    #endregion

    #region 每日任务
    /// <summary>
    /// 今日在线时长
    /// </summary>
    public TimeSpan DailyOnLineTime
    {
        get
        {
            return TimeSpan.FromSeconds(NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_ONLINE_TIME));
        }
    }

    /// <summary>
    /// GameMgr adds one second at a time. The task counts whole minutes, so the red dot is told
    /// only when a minute completes.
    /// </summary>
    public void ChangeDailyOnLineTime(int seconds)
    {
        int oldTime = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_ONLINE_TIME);
        int newTime = oldTime + seconds;
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_ONLINE_TIME, newTime);
        // Integer division marks minute boundaries. Going from 119 to 120 seconds turns minute 1
        // into minute 2 and broadcasts; going from 120 to 121 does not.
        if (newTime / 60 != oldTime / 60)
        {
            EventCenter.Broadcast(EventType.ChangTaskRedState);
        }
    }

    /// <summary>
    /// 今日合成次数+1
    /// </summary>
    public void ChangeDailyComposeCount()
    {
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_COUNT_COMPOSE, NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_COUNT_COMPOSE) + 1);
        EventCenter.Broadcast(EventType.ChangTaskRedState);
    }

    /// <summary>
    /// 今日看激励视频次数+1
    /// </summary>
    public void ChangeDailyADCount()
    {
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DAILY_COUNT_AD, NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_COUNT_AD) + 1);
        EventCenter.Broadcast(EventType.ChangTaskRedState);
    }

    /// <summary>
    /// 任务进度：1-合成次数，2-看视频次数，3-在线分钟数
    /// </summary>
    public int GetDailyTaskCurCount(int id)
    {
        switch (id)
        {
            case TASK_COMPOSE:
                return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_COUNT_COMPOSE);
            case TASK_AD:
                return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_COUNT_AD);
            case TASK_ONLINE:
                // Whole minutes by integer division. For example, 179 s counts as 2.
                return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_ONLINE_TIME) / 60;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 任务领取记录，1为已领取
    /// </summary>
    private Dictionary<int, int> DicTaskRate
    {
        get
        {
            Dictionary<int, int> dic = NormalSingleton<DataMgr>.Instance.Get<Dictionary<int, int>>(KeyConst.DAILY_TASK_RATE_DIC);
            return dic ?? new Dictionary<int, int>();
        }
    }

    public bool IsDailyTaskClaimed(int id)
    {
        Dictionary<int, int> dic = DicTaskRate;
        // An id with no entry counts as not claimed.
        return dic.ContainsKey(id) && dic[id] == 1;
    }

    /// <summary>
    /// 进度已达成且未领取
    /// </summary>
    public bool IsDailyTaskCanClaim(int id)
    {
        // dic_dataTasks is a dictionary lookup, so an id that is not in the task config throws
        // KeyNotFoundException.
        return GetDailyTaskCurCount(id) >= NormalSingleton<ConfigDataMgr>.Instance.dic_dataTasks[id].count && !IsDailyTaskClaimed(id);
    }

    /// <summary>
    /// 记录任务已领取
    /// </summary>
    public void ChangeDailyTaskClaimState(int id)
    {
        Dictionary<int, int> dic = DicTaskRate;
        // Set through the indexer, so claiming twice leaves the mark at 1 and does not throw.
        dic[id] = 1;
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.DAILY_TASK_RATE_DIC, dic);
        EventCenter.Broadcast(EventType.ChangTaskRedState);
    }

    /// <summary>
    /// 今日任务是否全部领取
    /// </summary>
    public bool IsDailyTaskAllClaimed()
    {
        // An empty task list counts as all claimed.
        List<DataTask> list = NormalSingleton<ConfigDataMgr>.Instance.list_dataTasks;
        for (int i = 0; i < list.Count; i++)
        {
            if (!IsDailyTaskClaimed(list[i].id))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 是否有可领取的任务
    /// </summary>
    public bool IsTaskRed()
    {
        List<DataTask> list = NormalSingleton<ConfigDataMgr>.Instance.list_dataTasks;
        for (int i = 0; i < list.Count; i++)
        {
            if (IsDailyTaskCanClaim(list[i].id))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 礼包
    /// <summary>
    /// 新手礼包 0未领取 1已领取（不随每日重置）
    /// </summary>
    public int NoviceGiftPackState
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.NOVICE_GIFT_PACK_STATE);
        }
    }

    /// <summary>
    /// 超值礼包 0未领取 1已领取
    /// </summary>
    public int DailyValuePackState
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_VALUE_PACK_STATE);
        }
    }

    /// <summary>
    /// 午间礼包 0未领取 1已领取
    /// </summary>
    public int DailyGiftPackStateAtNoon
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_GIFT_PACK_STATE_AT_NOON);
        }
    }

    /// <summary>
    /// 晚间礼包 0未领取 1已领取
    /// </summary>
    public int DailyGiftPackStateAtNight
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DAILY_GIFT_PACK_STATE_AT_NIGHT);
        }
    }

    /// <summary>
    /// The novice key is not among those StartNewDay resets, so once claimed it stays claimed.
    /// </summary>
    public void ClaimNoviceGiftPack()
    {
        ClaimGiftPack(KeyConst.NOVICE_GIFT_PACK_STATE);
    }

    public void ClaimDailyValuePack()
    {
        ClaimGiftPack(KeyConst.DAILY_VALUE_PACK_STATE);
    }

    public void ClaimDailyGiftPackAtNoon()
    {
        ClaimGiftPack(KeyConst.DAILY_GIFT_PACK_STATE_AT_NOON);
    }

    public void ClaimDailyGiftPackAtNight()
    {
        ClaimGiftPack(KeyConst.DAILY_GIFT_PACK_STATE_AT_NIGHT);
    }

    private void ClaimGiftPack(string key)
    {
        // The state is not checked before it is set, so guarding against a second claim happens
        // before this call.
        NormalSingleton<DataMgr>.Instance.Set<int>(key, 1);
        EventCenter.Broadcast(EventType.ChangeLimitedTimeGiftPackRedState);
    }

    /// <summary>
    /// 午间 11:00~13:59
    /// </summary>
    public bool IsNoon()
    {
        int hour = DateTime.Now.Hour;
        // Local clock hour, 0–23. 13:59 counts as noon and 14:00 does not.
        return hour >= 11 && hour <= 13;
    }

    /// <summary>
    /// 晚间 18:00~20:59
    /// </summary>
    public bool IsNight()
    {
        int hour = DateTime.Now.Hour;
        return hour >= 18 && hour <= 20;
    }
    #endregion
}
