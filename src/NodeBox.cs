/*
 * A box that drops into a cell and opens into a plant. Init stores the level and box type and
 * calls LoadDragon. LoadDragon clears the old armature, takes a box prefab from the pool, slides
 * it down from y 1000 over 0.7 s, and then allows opening and plays animation "1". The box opens
 * when clicked through the Util.Self listener, and a normal box also opens on its own after 10 s.
 * Opening gives the parent cell BoxChange(Lv) and returns the box to the pool. A super box also
 * calls AddNoramlBox(6, 0) on the back cell array.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class NodeBox : UIUtilBase
{
    private int Lv { get; set; }
    private bool isSuperBox;
    private UnityArmatureComponent dragon;
    /// <summary>
    /// Stays false until the drop finishes, so a click during the slide does nothing.
    /// </summary>
    private bool isCanOpen;

    private void Awake()
    {
        Util.Self.AddListener(OpenBox);
    }

    public void Init(int lv, bool isSuperBox = false)
    {
        this.Lv = lv;
        this.isSuperBox = isSuperBox;
        isCanOpen = false;
        LoadDragon();
    }

    void LoadDragon(bool showAnim = true)
    {
        int node_dragonCount = Util.Get("node_dragon").Trans.childCount;
        for (int i = 0; i < node_dragonCount; i++)
        {
            Destroy(Util.Get("node_dragon").Trans.GetChild(0).gameObject);
        }
        dragon = null;
        // isSuperBox selects POOL_BOX1, otherwise POOL_BOX2.
        GameObject obj = PoolMgr.Instance.OutPool(isSuperBox ? Paths.POOL_BOX1 : Paths.POOL_BOX2, Util.Get("node_dragon").Trans);
        dragon = obj.GetComponentInChildren<UnityArmatureComponent>();

        if (showAnim)
        {
            obj.transform.localPosition = new Vector3(0, 1000);
            obj.transform.DOLocalMoveY(0, .7f).OnComplete(() =>
            {
                isCanOpen = true;
                dragon.animation.Play("1");
                if (!isSuperBox)
                {
                    // Schedules the automatic open by method name after 10 seconds; super boxes
                    // wait for a click.
                    Invoke("OpenBox", 10);
                }
            });
        }
        else
        {
            isCanOpen = true;
            dragon.animation.Play("1");
            if (!isSuperBox)
            {
                Invoke("OpenBox", 10);
            }
        }
    }

    private void OpenBox()
    {
        if (isCanOpen)
        {
            if (isSuperBox)//宝箱
            {
                MonoSingleton<NodeCellBackArray>.Instance.AddNoramlBox(6, 0);
                dragon.animation.Play("open", 1);
                GetComponentInParent<NodeCell>().BoxChange(Lv);
                PoolMgr.Instance.JoinPool(gameObject, transform.parent);
            }
            else//箱子
            {
                // Cancels the pending timed open so it cannot fire again after a click has already
                // opened and pooled the box.
                CancelInvoke();
                dragon.animation.Play("open", 1);
                GetComponentInParent<NodeCell>().BoxChange(Lv);
                PoolMgr.Instance.JoinPool(gameObject, transform.parent);
            }
        }
    }
}
