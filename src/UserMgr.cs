/*
 * Starts the player session by running the other managers' initialisation in order, then loading
 * local data. It also keeps a one-shot first-login flag in stored data.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class UserMgr : NormalSingleton<UserMgr>
{
    public bool IsFirstLogin
    {
        get
        {
            // Reading has a side effect. The flag is set to 1 on every read, so only the first
            // read ever returns true.
            bool ret = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.IS_FIRST_LOGIN) == 0;
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.IS_FIRST_LOGIN, 1);
            return ret;
        }
    }
    /// <summary>
    /// 玩家管理器初始化
    /// </summary>
    public void Init()
    {
        //调用其他管理器的初始化逻辑
        MonoSingleton<AudioMgr>.Instance.Init();
        NormalSingleton<CensusMgr>.Instance.Init();
        NormalSingleton<AssetMgr>.Instance.Init();
        NormalSingleton<DailyMgr>.Instance.Init();
        // GameMgr.Init runs after DailyMgr.Init; the config request it starts calls DailyMgr.Init
        // again when the response succeeds.
        MonoSingleton<GameMgr>.Instance.Init();
        ReadLocalPlayerData();

    }

    /// <summary>
    /// 读取本地存储的用户数据
    /// </summary>
    private void ReadLocalPlayerData()
    {

    }


}
