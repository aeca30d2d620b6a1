using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;


/// <summary>
/// 用于测试接口
/// </summary>
public class WebRes
{
    /// <summary>
    /// 错误码
    /// </summary>
    public int errno { get; set; }

    /// <summary>
    /// 错误描述
    /// </summary>
    public string errmsg { get; set; }

    /// <summary>
    /// 返回对象数据
    /// </summary>
    public WebData data { get; set; }
}
/// <summary>
/// Property names follow the server's snake_case so Newtonsoft.Json can map the response fields by
/// name without attributes.
/// </summary>
public class WebData
{
    /// <summary>
    /// 服务器时间戳
    /// </summary>
    public int server_ts { get; set; }

    /// <summary>
    /// 插屏广告连续点击间隔
    /// </summary>
    public int ins_continue_interval { get; set; }

    /// <summary>
    /// 插屏广告连续点击次数
    /// </summary>
    public int ins_continue_level { get; set; }

    /// <summary>
    /// 插屏广告点击间隔
    /// </summary>
    public int ins_rp_interval { get; set; }

    /// <summary>
    /// 插屏广告点击间隔
    /// </summary>
    public int rp_interval { get; set; }
}
