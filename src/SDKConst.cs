/// <summary>
/// 保存第三方账号密钥常量
/// </summary>
public class SDKConst
{
    //微信专属公众号平台
    public const string WECHAT_APPID = "YOUR_WECHAT_APPID";	//申请的APPID
    /// <summary>
    /// Pairs with WECHAT_APPID above for the WeChat platform.
    /// </summary>
    public const string WECHAT_APPSECRET = "YOUR_WECHAT_APPSECRET";  //申请的APPSECRET

    /// <summary>
    /// Key for UM, the service AdMgr reports events to through UMMgr.
    /// </summary>
    public const string UM_KEY = "YOUR_UM_KEY";

    /// <summary>
    /// TD
    /// </summary>
    public const string TD_ID = "YOUR_TD_APPID"; //TD appid

    /// <summary>
    /// Ad SDK app key and app id, then one placement id per ad format: reward, interstitial,
    /// banner, native and open.
    /// </summary>
    public const string AD_APPKEY = "YOUR_AD_APPKEY";
	public const string AD_APPID = "YOUR_AD_APPID";
	public const string AD_REWARD = "YOUR_AD_REWARD_PLACEMENT";
	public const string AD_INTER = "YOUR_AD_INTER_PLACEMENT";
	public const string AD_BANNER = "YOUR_AD_BANNER_PLACEMENT";
	public const string AD_NATIVE = "YOUR_AD_NATIVE_PLACEMENT";
	public const string AD_OPEN = "YOUR_AD_OPEN_PLACEMENT";
}
