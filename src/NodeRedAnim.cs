using DG.Tweening;
using UnityEngine;

public class NodeRedAnim : UIUtilBase
{
    /// <summary>
    /// Pops in from zero scale, pulses twice, then flies to target while shrinking. At the end it
    /// hides and calls callBack if one was given.
    /// </summary>
    public void Play(Transform target,CallBack callBack = null)
    {
        Sequence seq = DOTween.Sequence();
        // Stops earlier tweens on this transform, the sequence of an earlier play among them, so a
        // replay does not fight a running one.
        DOTween.Kill(transform);
        seq.SetTarget(transform);
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        seq.Append(transform.DOScale(Vector3.one,.3f));
        seq.Insert(0,transform.DOLocalMove(Vector3.zero,.3f));
        seq.AppendInterval(.1f);
        seq.Append(transform.DOScale(new Vector3(1.2f,1.2f),.2f).SetLoops(2,LoopType.Yoyo));
        seq.Append(transform.DOMove(target.transform.position,.5f));
        // Starts at 0.8 s: 0.3 pop + 0.1 wait + two 0.2 pulses. The shrink therefore runs
        // alongside the 0.5 s flight.
        seq.Insert(.8f,transform.DOScale(new Vector3(.2f,.2f),.5f));
        seq.AppendCallback(() => 
        {
            gameObject.SetActive(false);
            transform.localScale = Vector3.zero;
            if (callBack != null)
            {
                callBack();
            }
        });
    }
}
