/*
 * Pulls one enemy from the pool, centers it on this spawn point, and initializes it at level 1.
 */
using UnityEngine;

public class NodeEnemyGenerator : UIUtilBase
{

    public void SpawnEnemy()
    {
        Debug.Log("初始化一个怪物");
        GameObject enemy = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_NODE_ENEMY, transform);
        enemy.transform.localPosition = Vector3.zero;
        enemy.GetComponent<NodeEnemy>().Init(1);

    }


}
