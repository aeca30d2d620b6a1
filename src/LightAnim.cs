using DG.Tweening;
using UnityEngine;

public class LightAnim : MonoBehaviour
{
    public Transform img_lgiht;

    // Start is called before the first frame update
    void Start()
    {
        // Moves 800 units right over 1.3s at constant speed, then jumps back and repeats forever
        // (-1 loops with Restart).
        img_lgiht.transform.DOBlendableLocalMoveBy(new Vector3(800, 0), 1.3f).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }
}
