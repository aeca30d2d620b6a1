/*
 * Keeps the activity state (phone and red parts, lucky draws, the daily red-ad count and sign-in)
 * in DataMgr under ActivityConst keys, so every property read goes to storage and every setter
 * with an event broadcasts it through EventCenter. The lucky wheel takes each draw's reward type
 * from a fixed per-day table and its part amount from one of two pools, which are shuffled and
 * saved on first use so the sequence survives restarts. GetLukcyRewardIndex advances
 * TodayLuckyCount and the two pool cursors, then maps the chosen type and amount to a wheel slot.
 * AdMgr's reward callback raises DailyRedAdCount, LuckyCountByAd and LuckyCount.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
///管理活动的类
/// </summary>
public class ActivityMgr : NormalSingleton<ActivityMgr>
{
    public int[] LuckyRewardPhoneData
    {
        get
        {
            // The pool is saved as a JSON int array. When nothing is saved yet, the fixed 20-entry
            // pool (fourteen 1s, five 2s, one 5) goes through Tool.SortRandom and the array as it
            // then stands is saved, so later reads return that same order.
            var template = NormalSingleton<DataMgr>.Instance.Get<string>(ActivityConst.LUCKY_REWARD_PHONE);
            if (String.IsNullOrEmpty(template))
            {
                int[] arr = { 5, 2, 1, 2, 1, 1, 1, 1, 1, 2, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1 };
                Tool.SortRandom(arr);
                NormalSingleton<DataMgr>.Instance.Set<string>(ActivityConst.LUCKY_REWARD_PHONE, JsonConvert.SerializeObject(arr));
                Debug.Log("首次手机数据" + JsonConvert.SerializeObject(arr));
                return arr;
            }
            Debug.Log("非首次手机数据" + template);
            // Each read deserializes a fresh array, so every access in GetLukcyRewardIndex parses
            // again but sees the same values.
            return JsonConvert.DeserializeObject<int[]>(template);
        }
    }
    public int[] LuckyRewardRedData
    {
        get
        {
            // Same scheme as the phone pool, with 39 entries of 1, 2 and 5. Its length caps how
            // many red-part draws can happen before red draws fall back to type 2.
            var template = NormalSingleton<DataMgr>.Instance.Get<string>(ActivityConst.LUCKY_REWARD_RED);
            if (String.IsNullOrEmpty(template))
            {
                int[] arr = { 5, 2, 2, 5, 5, 2, 5, 5, 2, 5, 2, 5, 2, 2, 1, 2, 5, 2, 2, 2, 1, 5, 2, 2, 2, 2, 2, 2, 2, 2, 5, 2, 1, 1, 2, 1, 1, 1, 1 };
                Tool.SortRandom(arr);
                NormalSingleton<DataMgr>.Instance.Set<string>(ActivityConst.LUCKY_REWARD_RED, JsonConvert.SerializeObject(arr));
                Debug.Log("首次红包数据" + JsonConvert.SerializeObject(arr));
                return arr;
            }
            Debug.Log("非首次红包数据" + template);
            return JsonConvert.DeserializeObject<int[]>(template);
        }
    }
    /// <summary>
    /// Seven sign-in amounts, matching SigninCount's 0 to 7 range.
    /// </summary>
    public readonly int[] SigninData = { 5, 5, 5, 10, 10, 15, 20 };
    /// <summary>
    /// LuckyTypeData and LuckyCountData describe the eight wheel slots by index. Slots hold type 0
    /// or 1 with an amount of 1, 2 or 5, or type 2 with 100 at slots 3 and 7. GetLukcyRewardIndex
    /// returns a slot whose type and amount match its draw.
    /// </summary>
    public readonly int[] LuckyTypeData = { 0, 1, 1, 2, 0, 0, 1, 2 };
    public readonly int[] LuckyCountData = { 1, 5, 1, 100, 5, 2, 2, 100 };
    /// <summary>
    /// Draw type for each draw of the day, indexed by TodayLuckyCount, so a draw needs
    /// TodayLuckyCount below 10.
    /// </summary>
    public readonly int[] LuckyDailyRewardType = { 1, 0, 2, 0, 2, 2, 0, 1, 2, 2 };


    //手机碎片数量
    public int PhonePartCount
    {
        get
        {
            // Only the read is capped to 0..99. The setter stores any non-negative value, so a
            // stored 150 reads back as 99.
            int result = NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_PHONE_COUNT);
            if (result < 0)
                return 0;
            else if (result >= 100)
                return 99;
            else
                return result;
        }
        set
        {
            // Negatives are stored as 0, and the change event fires even when the value is
            // unchanged.
            value = value < 0 ? 0 : value;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_PHONE_COUNT, value);
            EventCenter.Broadcast(EventType.AC_PhonePartCountChange);
        }
    }

    //红包碎片数量
    public int RedPartCount
    {
        get
        {
            int result = NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_RED_PART_COUNT);
            if (result < 0)
                return 0;
            else if (result >= 100)
                return 99;
            else
                return result;
        }
        set
        {
            value = value < 0 ? 0 : value;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_RED_PART_COUNT, value);
            EventCenter.Broadcast(EventType.AC_RedPartCountChange);
        }
    }

    //幸运次数
    public int LuckyCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_LUCKY_COUNT);
        }
        set
        {
            //防止为负数
            value = value < 0 ? 0 : value;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_LUCKY_COUNT, value);
            EventCenter.Broadcast(EventType.AC_LuckyCountChange);
        }
    }

    //观看广告幸运宝箱获取次数
    public int LuckyCountByAd
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_Lucky_COUNT_BY_AD);
        }
        set
        {
            //防止为负数，以及超出上限
            value = value < 0 ? 0 : value > 3 ? 3 : value;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_Lucky_COUNT_BY_AD, value);
            EventCenter.Broadcast(EventType.AC_LuckyCountByAdChange);
        }
    }

    //看广告次数
    public int DailyRedAdCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.DAILY_RED_COUNT);
        }
        set
        {
            // Reaching 5, 10, 15, 20, 25 or 30 grants one lucky draw, at most six while the count
            // climbs from 0 to 30. LuckyCount's own event fires before this one, and setting the
            // same multiple again grants again.
            value = value < 0 ? 0 : value;
            if (value % 5 == 0 && value != 0 && value <= 30)
                LuckyCount++;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.DAILY_RED_COUNT, value);
            EventCenter.Broadcast(EventType.AC_LuckyCountByRedChange);
        }
    }

    /// <summary>
    /// 签到
    /// </summary>
    public int SigninCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_SIGNIN_COUNT);
        }
        set
        {
            // Clamped to 0..7, the length of SigninData.
            value = value < 0 ? 0 : value > 7 ? 7 : value;
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_SIGNIN_COUNT, value);
            Debug.Log("Signin_（设置SiginCount）+" + value);
            EventCenter.Broadcast(EventType.AC_SigninChange);
        }
    }
    public bool SigninState
    {
        get
        {
            // Stored inverted: 0 means true and 1 means false.
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.AC_SIGNIN_STATE) == 0;
        }
        set
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.AC_SIGNIN_STATE, value ? 0 : 1);
        }
    }

    /// <summary>
    /// This counter and the two SumLucky totals have no clamp and broadcast no event.
    /// GetLukcyRewardIndex advances them.
    /// </summary>
    public int TodayLuckyCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.TODAY_LUCKY_TIMES);
        }
        set
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.TODAY_LUCKY_TIMES, value);
        }
    }
    public int SumLuckyPhoneTimes
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.SUM_LUCKY_PHONE_TIMES);
        }
        set
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.SUM_LUCKY_PHONE_TIMES, value);
        }
    }
    public int SumLuckyRedTimes
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(ActivityConst.SUM_LUCKY_RED_TIMES);
        }
        set
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(ActivityConst.SUM_LUCKY_RED_TIMES, value);
        }
    }
    public bool isCanClickBtn = true;

    /// <summary>
    /// Resets the draw counters and the sign-in state, and each setter broadcasts its event. Part
    /// counts, SigninCount, the pool cursors and the saved pools are kept.
    /// </summary>
    public void FirstLogin()
    {
        this.LuckyCount = 1;
        this.LuckyCountByAd = 0;
        this.DailyRedAdCount = 0;
        this.TodayLuckyCount = 0;
        this.SigninState = true;
    }
    public int GetLukcyRewardIndex()
    {
        // The type is read before TodayLuckyCount advances, so the first draw of the day uses
        // entry 0, a phone draw.
        int type = LuckyDailyRewardType[TodayLuckyCount];

        TodayLuckyCount += 1;

        // An exhausted pool turns the draw into type 2 with amount 100, for example a red draw
        // after all 39 red entries were used.
        if (type == 0 && SumLuckyRedTimes >= LuckyRewardRedData.Length)
        {
            type = 2;
        }
        if (type == 1 && SumLuckyPhoneTimes >= LuckyRewardPhoneData.Length)
        {
            type = 2;
        }
        int count = 0;
        switch (type)
        {
            case 0:
                Debug.Log("第" + SumLuckyRedTimes + "次出红包碎片");
                // The cursor is read before it advances, so draws walk the saved pool in order.
                count = LuckyRewardRedData[SumLuckyRedTimes];
                SumLuckyRedTimes += 1;
                break;
            case 1://手机
                Debug.Log("第" + SumLuckyPhoneTimes + "次出手机碎片");
                count = LuckyRewardPhoneData[SumLuckyPhoneTimes];
                SumLuckyPhoneTimes += 1;
                break;
            case 2://锤子
                count = 100;
                break;
        }
        // The slot follows from type and amount: red 1 to 0, 2 to 5, 5 to 4; phone 1 to 2, 2 to 6,
        // 5 to 1. The pools hold only 1, 2 and 5, so the default 0 is not reached through them.
        // Example: on the first draw, if phone pool[0] is 2, the result is slot 6.
        int index = 0;
        if (type == 0)
        {
            switch (count)
            {
                case 1:
                    index = 0;
                    break;
                case 2:
                    index = 5;
                    break;
                case 5:
                    index = 4;
                    break;
            }
        }
        else if (type == 1)
        {
            switch (count)
            {
                case 1:
                    index = 2;
                    break;
                case 2:
                    index = 6;
                    break;
                case 5:
                    index = 1;
                    break;
            }
        }
        else if (type == 2)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 0 or 1 and picks
            // slot 3 or 7 with equal chance.
            index = UnityEngine.Random.Range(0, 2) == 0 ? 3 : 7;
        }
        return index;
    }
}
