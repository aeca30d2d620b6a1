/*
 * Task view with a daily-task tab and an achievement tab. On the first Enable each list is built
 * from config, leaving out entries that are already claimed. On later Enables the existing cells
 * are only refreshed, so no cells are added after the first build. The toggle listeners show the
 * matching panel and tint its toggle, and the task tab also updates a tip that appears once all
 * daily tasks are claimed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务页面
/// </summary>
[BindPrefab(Paths.VIEW_TASK)]
public class ViewTask : ViewBase
{
    private Toggle toggle;
    private List<NodeCellTask> list_CellTasks;
    private List<NodeCellAchieve> list_CellAchieves;

    private Transform nodeTask;
    private Transform nodeAchieve;
    private Transform content_task;
    private Transform content_achieve;

    public override void InitUI()
    {
        nodeTask = Util.Get("node/nodeTask").Trans;
        nodeAchieve = Util.Get("node/nodeAchieve").Trans;
        content_task = Util.Get("node/nodeTask/Viewport/Content").Trans;
        content_achieve = Util.Get("node/nodeAchieve/Viewport/Content").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("node/tog_task").AddTogListener(OnTaskClick);
        Util.Get("node/tog_achieve").AddTogListener(OnAchieveClick);
        Util.Get("node/btn_close").AddListener(Close);
    }

    public override void Enable()
    {
        InitCellTaskList();
        InitCellAchieveList();
        // The tints are set from the current toggle state because the listeners only run when a
        // toggle changes.
        Util.Get("node/tog_task").Img.color = Util.Get("node/tog_task").Tog.isOn ? Color.white : Color.gray;
        Util.Get("node/tog_achieve").Img.color = Util.Get("node/tog_achieve").Tog.isOn ? Color.white : Color.gray;
    }

    private void InitCellTaskList()
    {
        if (this.list_CellTasks == null)
        {
            this.list_CellTasks = new List<NodeCellTask>();

            for (int i = 0; i < NormalSingleton<ConfigDataMgr>.Instance.list_dataTasks.Count; i++)
            {
                // Only unclaimed tasks get a cell, so a task claimed before the first build never
                // appears while this view exists.
                if (!NormalSingleton<DailyMgr>.Instance.IsDailyTaskClaimed(NormalSingleton<ConfigDataMgr>.Instance
                        .list_dataTasks[i].id))
                {
                    GameObject obj =
                        NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL_TASK, content_task);
                    obj.GetComponent<NodeCellTask>()
                        .Init(NormalSingleton<ConfigDataMgr>.Instance.list_dataTasks[i]);
                    this.list_CellTasks.Add(obj.GetComponent<NodeCellTask>());
                }
            }
        }
        else
        {
            for (int i = 0; i < this.list_CellTasks.Count; i++)
            {
                // Cells whose GameObject compares as null are skipped.
                if (this.list_CellTasks[i].gameObject != null)
                {
                    this.list_CellTasks[i].Refresh();
                }
            }
        }
    }

    private void InitCellAchieveList()
    {
        if (this.list_CellAchieves == null)
        {
            this.list_CellAchieves = new List<NodeCellAchieve>();

            // Steps by three, so each cell stands for a group of three achievement entries, keyed
            // by the first entry's lv. With 9 entries, indices 0, 3 and 6 make cells.
            for (int i = 0; i < NormalSingleton<ConfigDataMgr>.Instance.list_dataAchieves.Count; i += 3)
            {
                // A group is left out only when CensusMgr reports every reward for that lv as
                // claimed.
                if (!NormalSingleton<CensusMgr>.Instance.IsAchieveClaimedAll(NormalSingleton<ConfigDataMgr>.Instance
                        .list_dataAchieves[i].lv))
                {
                    GameObject obj =
                        NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL_ACHIEVE,
                            content_achieve);
                    obj.GetComponent<NodeCellAchieve>()
                        .Init(NormalSingleton<ConfigDataMgr>.Instance.list_dataAchieves[i].lv);
                    this.list_CellAchieves.Add(obj.GetComponent<NodeCellAchieve>());
                }
            }
        }
        else
        {
            for (int i = 0; i < this.list_CellAchieves.Count; i++)
            {
                if (this.list_CellAchieves[i].gameObject != null)
                {
                    this.list_CellAchieves[i].Refresh();
                }
            }
        }
    }

    public void CheckTaskClaimedAll()
    {
        // Public so other code can refresh the tip; it also runs on every task tab toggle.
        nodeTask.Find("tmp_tip").gameObject.SetActive(NormalSingleton<DailyMgr>.Instance.IsDailyTaskAllClaimed());
    }

    private void OnTaskClick(bool isOn)
    {
        nodeTask.gameObject.SetActive(isOn);
        CheckTaskClaimedAll();
        Util.Get("node/tog_task").Img.color = isOn ? Color.white : Color.gray;
    }

    private void OnAchieveClick(bool isOn)
    {
        nodeAchieve.gameObject.SetActive(isOn);
        Util.Get("node/tog_achieve").Img.color = isOn ? Color.white : Color.gray;
    }
}
