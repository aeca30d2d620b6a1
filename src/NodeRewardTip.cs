/*
 * Shows a floating "+count" tip for gems or coins. Each tip starts near startPos with a small
 * random offset and uses icon 1 for gems or icon 0 for coins. It then fades in, rises 30 units,
 * fades out and returns to the pool under the ViewMask's NodeReward child.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NodeRewardTip : UIUtilBase
{
    public Sprite[] array_sp_img;
    public void ShowGemTip(int count, Vector3 startPos = default(Vector3))
    {
        // The integer form of Random.Range gives an x offset of 0 to 14 and a y offset of -5 to 4.
        transform.localPosition = new Vector3(startPos.x + Random.Range(0, 15), startPos.y + Random.Range(-5, 5));
        Util.Get("tmp_count/img").SetSprite(array_sp_img[1]);
        Util.Get("tmp_count").Tmp.text = string.Format("+{0}", count);
        Anim();
    }

    public void ShowCoinTip(double count, Vector3 startPos = default(Vector3))
    {
        transform.localPosition = new Vector3(startPos.x + Random.Range(0, 15), startPos.y + Random.Range(-5, 5));
        Util.Get("tmp_count/img").SetSprite(array_sp_img[0]);
        Util.Get("tmp_count").Tmp.text = "+" + Tool.GetNumStr(count);
        Anim();
    }

    private void Anim()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(GetComponent<CanvasGroup>().DOFade(1, .2f));
        seq.Insert(0, transform.DOBlendableLocalMoveBy(new Vector3(0, 30), .6f));
        // The fade-out runs from 0.8 s to 1.0 s, and the pooling callback runs when the sequence
        // ends.
        seq.Insert(.8f, GetComponent<CanvasGroup>().DOFade(0, .2f));
        seq.AppendCallback(() =>
       {
           PoolMgr.Instance.JoinPool(this.gameObject, UIMgr.Instance.ViewMask.Find("NodeReward"));
       });
    }
}
