/*
 * Wraps the TopOn reward, banner, interstitial and native ad calls, plus an Android splash call,
 * behind static methods, and skips the showing calls when noAd is set. A reward flow starts in
 * ShowRewardAd, which stores the placement name in the shared adName. RewardAdCallBack, reached
 * directly when noAd is true, counts the view, reports it, dispatches on that name to game events
 * or ActivityMgr counters, and preloads the next video. Totals of reward, interstitial and native
 * shows are kept in DataMgr.
 */
using UnityEngine;


/// <summary>
/// 第三方广告接入类
/// </summary>
public class AdMgr
{
	public static bool noAd = false;//是否是无广告版本
	public static string adName = "";

	public static bool isBannerShowed = false;//当前Banner广告是否已显示

	public static bool isBannerHide = false;//临时隐藏一次BANNER

	public static bool isShowKaiPing = false;



	//显示激励视频广告
	public static void ShowRewardAd(string name)
	{
		Debug.Log("播放广告" + name);
		// adName is shared static state, so only one reward flow runs at a time. A second call
		// before the callback overwrites the name the callback dispatches on.
		adName = name;
		if (noAd)
		{
			RewardAdCallBack();
		}
		else
		{
			// Reported as name plus "_click", matched by name plus "_finish" in RewardAdCallBack.
			UMMgr.UMEvent("video", adName + "_click");
			if (RewardAdIsReady())
			{
				TopOnReward.showVideo();
			}
			else
			{
				// When no video is ready, this call only starts a load. Nothing plays, and the
				// callback is not reached until ShowRewardAd is called again.
				LoadRewardAd();
			}
		}
	}
	
	//加载视频广告
	public static void LoadRewardAd()
	{
		TopOnReward.loadVideo();
	}

	//奖励广告是否准备好了
	public static bool RewardAdIsReady()
	{
		return TopOnReward.isReady();
	}

	//-----------------------------------调用Banner广告,这三个接口是非必须的，如果使用的地方只有一个就只用LoadBanner接口
	public static void LoadBannerAd()
	{
		if (!noAd)
		{
			TopOnBanner.loadBannerAd();
		}
	}

	public static void ReshowBannerAd()
	{
		if (!noAd)
		{
			TopOnBanner.reshowBannerAd();
		}
	}

	/// <summary>
	/// Hide and remove run even when noAd is true.
	/// </summary>
	public static void HideBannerAd()
	{
		TopOnBanner.hideBannerAd();
	}

	public static void RemoveBannerAd()
	{
		TopOnBanner.removeBannerAd();
	}


	//-------------------------------插屏广告
	public static void LoadInterAd()
	{
		TopOnInter.loadInterstitialAd();
	}

	public static void ShowInterAd()
	{
		if (!noAd)
		{
			// The total is counted when a show is requested, before the SDK call.
			SaveSumInterAdCount();
		   
			TopOnInter.showInterstitialAd();
		} 
	}

	//-------------------------------原生广告  type 0表示全屏 1表示横条
	public static void LoadNativeAd()
	{
		TopOnNative.loadNative();
	}

	public static void ShowNativeAd(int type = 1)
	{
		if (!noAd)
		{
			SaveSumNativeAdCount();

			TopOnNative.showNative(type);
		}
	}

	public static bool NativeIsReady()
	{
		return TopOnNative.isAdReady();
	}

	public static void CleanNative()
	{
		TopOnNative.cleanView();
	}

	//---------------------------------------- 显示开屏广告
	public static void ShowKaiPing()
	{
		if (!noAd)
		{
		// Gets the current Android activity through JNI, calls its Java method kaiping with no
		// arguments, then disposes both handles. This needs an Android player.
		AndroidJavaClass jb = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jb.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("kaiping");
		jo.Dispose();
		jb.Dispose();
		}
	}

	//用于统计广告回调
	public static void RewardAdCallBack()
	{
		// Counting, the daily ad tally and the finish report happen for any adName, including
		// names with no matching case.
		SaveSumRewardAdCount();//记录视屏广告使用总数量
		NormalSingleton<DailyMgr>.Instance.ChangeDailyADCount();
		UMMgr.UMEvent("video", adName + "_finish");
		switch (adName)
		{
			case AdsConst.LUCKY:
				EventCenter.Broadcast(EventType.Ads_Lucky);
				break;
			case AdsConst.SIGNIN:
				EventCenter.Broadcast(EventType.Ads_Signin);
				break;
			case AdsConst.REDUCE_RANK:
				EventCenter.Broadcast(EventType.Ads_ReduceRank);
				break;
			case AdsConst.UPGRADE_RANK:
				EventCenter.Broadcast(EventType.Ads_UpgradeRank);
				break;
			case AdsConst.VALUE_PACK:
				EventCenter.Broadcast(EventType.Ads_ValuePack);
				break;
			case AdsConst.GIFT_PACK_NOON:
				EventCenter.Broadcast(EventType.Ads_GiftPackNoon);
				break;
			case AdsConst.GIFT_PACK_NIGHT:
				EventCenter.Broadcast(EventType.Ads_GiftPackNight);
				break;
			case AdsConst.OUTLINE:
				EventCenter.Broadcast(EventType.Ads_Outline);
				break;
			case AdsConst.FREE_GEM:
				EventCenter.Broadcast(EventType.Ads_FreeGem);
				break;
			case AdsConst.AS_DOUBLE:
				EventCenter.Broadcast(EventType.Ads_AS);
				break;
			case AdsConst.AUTOMATIC:
				EventCenter.Broadcast(EventType.Ads_Automatic);
				break;
			case AdsConst.REWARD_X5:
				EventCenter.Broadcast(EventType.Ads_5xReward);
				break;
			case AdsConst.UNLOCK_PLANT:
				EventCenter.Broadcast(EventType.Ads_UnlockPlant);
				break;
			case AdsConst.SUPER_COMPOSE:
				EventCenter.Broadcast(EventType.Ads_SuperCompose);
				break;
			case AdsConst.COIN_BOX:
				EventCenter.Broadcast(EventType.Ads_CinBox);
				break;
			case AdsConst.RED:
				// The RED placement raises DailyRedAdCount, which may also grant a lucky draw,
				// before Ad_Red is broadcast.
				NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount += 1;
				EventCenter.Broadcast(EventType.Ad_Red);
				break;
			case AdsConst.AC_Signin:
				EventCenter.Broadcast(EventType.Ad_ACSignin);
				break;
			case AdsConst.AC_GetLuckyCountByAd:
				// LuckyCountByAd's setter caps at 3 by itself, and LuckyCount is raised by one as
				// a separate step. The two setters' own events are the only broadcasts for this
				// case.
				NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd += 1;
				NormalSingleton<ActivityMgr>.Instance.LuckyCount += 1;
				break;
			case AdsConst.AC_LuckyAD:
				EventCenter.Broadcast(EventType.AC_LuckyAD);
				break;
		}
		// Preloads the next video so a later ShowRewardAd can play at once.
		LoadRewardAd();
	}

    //记录给予奖励的视频广告总数量
    private static void SaveSumRewardAdCount()
    {
        // Read, increment and write on one DataMgr key. The other Save and Get pairs below follow
        // the same pattern.
        int result = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_REWARD_ADS);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_REWARD_ADS, result + 1);
    }
    public static int GetSumRewardAdCount()
    {
       return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_REWARD_ADS);
    }


    //记录给予奖励的插屏广告总数量
    private static void SaveSumInterAdCount()
    {
        int result = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_INTER_ADS);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_INTER_ADS, result + 1);
    }
    public static int GetSumInterAdCount()
    {
        return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_INTER_ADS);
    }

    //记录给予奖励的原生广告总数量
    private static void SaveSumNativeAdCount()
    {
        int result = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_NATIVE_ADS);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_NATIVE_ADS, result + 1);
    }
    public static int GetSumNativeAdCount()
    {
        return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_NATIVE_ADS);
    }


}
