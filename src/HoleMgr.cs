/*
 * Shows a tutorial hand that slides from a start point to a target point over two seconds, at
 * constant speed, and then jumps back and repeats without end. Both points are raised by 30 on y.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HoleMgr : MonoBehaviour
{
    public Transform node_hand;
    public Transform hole;
    public Transform holeImage;
    public Transform node_tip;

    public Text text_desc;

    public void showHandGuide(Vector3 startPos, Vector3 targetPos, bool showMask = true, float x = 0, float y = 0)
    {
        // Killing earlier tweens first stops a previous guide's endless loop from competing with
        // the new one.
        node_hand.DOKill();
        node_hand.gameObject.SetActive(true);
        node_hand.localPosition = new Vector3(startPos.x, startPos.y + 30);

        node_hand
        .DOLocalMove(new Vector3(targetPos.x, targetPos.y + 30), 2)
        .SetEase(Ease.Linear)   //指定DoTween的动画运行状态（类匀速运动）
        .SetLoops(-1);  //设置动画的循环启动状态，-1为无限次

    }


    public void ShowHoleInPos(Transform target, Vector2 size, string desc = "")
    {

    }

   


}
