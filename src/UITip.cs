/*
 * Shows text on this object, optionally popping its scale up over 0.2 s, and hides it after
 * time_show seconds via Invoke.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ViewMask上的文字提示，挂在Tipbg上。显示一会儿后连同Tipbg一起隐藏
/// </summary>
public class UITip : MonoBehaviour
{
    private float time_show = 1.5f;

    public void ShowTip(string desc, bool isShowAnim = true)
    {
        // Cancelling pending invokes first lets a new tip restart the hide timer, so an earlier
        // tip's timer cannot hide it early.
        CancelInvoke();
        gameObject.SetActive(true);
        GetComponentInChildren<Text>(true).text = desc;
        if (isShowAnim)
        {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack);
        }
        Invoke("HideTip", time_show);
    }

    private void HideTip()
    {
        gameObject.SetActive(false);
    }
}
