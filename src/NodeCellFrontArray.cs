/*
 * Builds the front row of plant cells from AssetMgr's front-cell list. It uses the same prefab and
 * the same 145-unit x spacing as the back grid, but keeps every cell at y 0 and passes true as the
 * third Init argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeCellFrontArray : MonoSingleton<NodeCellFrontArray>
{
    public List<NodeCell> list_Cells = new List<NodeCell>();

    private void Awake()
    {
        InitCellArray();
    }

    private void InitCellArray()
    {
        // Replaces the list made by the field initializer, so only the cells built here are kept.
        list_Cells = new List<NodeCell>();
        for (int i = 0; i < NormalSingleton<AssetMgr>.Instance.ListFrontCell.Count; i++)
        {
            var go = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL, parent: this.transform);
            go.transform.localPosition = new Vector3(-290 + (i % 5) * 145, 0);
            go.GetComponent<NodeCell>().Init(i, NormalSingleton<AssetMgr>.Instance.ListFrontCell[i], true);
            list_Cells.Add(go.GetComponent<NodeCell>());
        }
    }
}
