/*
 * Awake turns logging on, starts the TalkingData session and preloads reward, interstitial and
 * native ads. Start disables multi-touch, binds the BindPrefab types, initialises config data,
 * then shows the loading view.
 */
using UnityEngine;

public class LaunchGame : MonoBehaviour
{
    void Awake()
    {
        Debug.unityLogger.logEnabled = true;
        TalkingDataPlugin.SessionStarted(SDKConst.TD_ID, "TalkingData");
        TalkingDataPlugin.SetLogEnabled(true);
        AdMgr.LoadRewardAd();
        AdMgr.LoadInterAd();//缓存插屏广告
        AdMgr.LoadNativeAd();//缓存原生广告
    }

    void Start()
    {
        Input.multiTouchEnabled = false;
        //游戏入口
        InitCustomAttributes initCustomAttributes = new InitCustomAttributes();
        initCustomAttributes.Init();

        //配置数据单例
        NormalSingleton<ConfigDataMgr>.Instance.Init();
        //显示Loading界面
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LOADING, 0, false);
    }
}
