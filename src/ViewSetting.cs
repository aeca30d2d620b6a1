/*
 * Settings view with music and sound toggles and a hidden developer panel. Its input fields write
 * straight into the GameMgr tuning values and the gem total, and its buttons add coins or wipe all
 * data. Each field accepts input only when Tool.IsNumber approves it, then writes back the stored
 * value so the field shows the parsed result.
 */
using UnityEngine;
using TMPro;
[BindPrefab(Paths.VIEW_SETTING)]
public class ViewSetting : ViewBase
{
    private TMP_InputField tmp_IF_AS;
    private TMP_InputField tmp_IF_MS;
    private TMP_InputField tmp_IF_EXP;
    private TMP_InputField tmp_IF_BMAC;
    private TMP_InputField tmp_IF_WAVECD;
    private TMP_InputField tmp_IF_Gem;

    /// <summary>
    /// Fills each field from the current GameMgr values. InitBtn attaches listeners to these
    /// fields, so it relies on InitUI having run first.
    /// </summary>
    public override void InitUI()
    {
        tmp_IF_AS = Util.Get("node/node_develop/tmp_IF_AS").Trans.GetComponent<TMP_InputField>();
        tmp_IF_MS = Util.Get("node/node_develop/tmp_IF_MS").Trans.GetComponent<TMP_InputField>();
        tmp_IF_EXP = Util.Get("node/node_develop/tmp_IF_EXP").Trans.GetComponent<TMP_InputField>();
        tmp_IF_BMAC = Util.Get("node/node_develop/tmp_IF_BMAC").Trans.GetComponent<TMP_InputField>();
        tmp_IF_WAVECD = Util.Get("node/node_develop/tmp_IF_WAVECD").Trans.GetComponent<TMP_InputField>();
        tmp_IF_Gem = Util.Get("node/node_develop/tmp_IF_Gem").Trans.GetComponent<TMP_InputField>();
        tmp_IF_AS.text = GameMgr.Instance.AtkCDRatio.ToString();
        tmp_IF_MS.text = GameMgr.Instance.MSRatio.ToString();
        tmp_IF_EXP.text = GameMgr.Instance.EXPRatio.ToString();
        tmp_IF_BMAC.text = GameMgr.Instance.MaxAttackCount.ToString();
        tmp_IF_WAVECD.text = GameMgr.Instance.EnemyWaveCD.ToString();
        // The gem field starts with non-numeric text, so its listener changes nothing until a
        // number is typed.
        tmp_IF_Gem.text = "钻石";
    }
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_music").AddListener(ClickMusic);
        Util.Get("node/btn_audio").AddListener(ClickAudio);
        tmp_IF_AS.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                GameMgr.Instance.AtkCDRatio = float.Parse(str);
                tmp_IF_AS.text = GameMgr.Instance.AtkCDRatio.ToString();
            }
        });
        tmp_IF_MS.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                Debug.Log("数字" + str);
                GameMgr.Instance.MSRatio = float.Parse(str);
                tmp_IF_MS.text = GameMgr.Instance.MSRatio.ToString();
            }
            else
            {
                Debug.Log("非数字" + str);
            }
        });
        // After changing the experience ratio, ChangeEXP is broadcast so that listeners can
        // recompute values that depend on it.
        tmp_IF_EXP.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                GameMgr.Instance.EXPRatio = float.Parse(str);
                tmp_IF_EXP.text = GameMgr.Instance.EXPRatio.ToString();
                EventCenter.Broadcast(EventType.ChangeEXP);
            }
        });
        tmp_IF_BMAC.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                // Integer settings drop the fractional part, so typing "3.7" stores 3 and the
                // field then shows "3".
                GameMgr.Instance.MaxAttackCount = (int)float.Parse(str);
                tmp_IF_BMAC.text = GameMgr.Instance.MaxAttackCount.ToString();
            }
        });
        tmp_IF_WAVECD.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                GameMgr.Instance.EnemyWaveCD = (int)float.Parse(str);
                tmp_IF_WAVECD.text = GameMgr.Instance.EnemyWaveCD.ToString();
            }
        });
        tmp_IF_Gem.onValueChanged.AddListener((string str) =>
        {
            if (Tool.IsNumber(str))
            {
                AssetMgr.Instance.ChangeGem((int)float.Parse(str));
            }
        });
        Util.Get("node/node_develop/btn_Coin").AddListener(() =>
        {
            AssetMgr.Instance.ChangeCoin(1e30);
        });
        // Clears all views and stored data, then opens the loading view, whose Enable calls
        // UserMgr.Init again.
        Util.Get("node/node_develop/btn_Replay").AddListener(() =>
        {
            UIMgr.Instance.ClearAll();
            DataMgr.Instance.ClearAll();
            UIMgr.Instance.Show(Paths.VIEW_LOADING);
        });
    }
    public override void Init()
    {
        // The developer panel starts hidden and nothing in this class shows it.
        Util.Get("node/node_develop").SetActive(false);
    }
    public override void Enable()
    {
        RefreshShow();
    }
    private void RefreshShow()
    {
        Util.Get("node/btn_music/img_on").SetActive(AudioMgr.Instance._music);
        Util.Get("node/btn_music/img_off").SetActive(!AudioMgr.Instance._music);
        Util.Get("node/btn_audio/img_on").SetActive(AudioMgr.Instance._audio);
        Util.Get("node/btn_audio/img_off").SetActive(!AudioMgr.Instance._audio);
    }
    #region 按键监听方法
    private void ClickClose()
    {
        Close();
    }
    private void ClickMusic()
    {
        // Each toggle flips the AudioMgr flag first and then redraws, so the on/off images reflect
        // the new state.
        AudioMgr.Instance.onMusicStateChange();
        RefreshShow();
    }
    private void ClickAudio()
    {
        AudioMgr.Instance.onAudioStateChange();
        RefreshShow();
    }
    #endregion
}
