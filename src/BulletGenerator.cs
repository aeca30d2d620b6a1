/*
 * Spawns a pooled projectile at one transform, aimed at another, based on the game-wide bullet
 * type. Type 0 gives a single bullet that is pushed by a physics force. Any other value gives a
 * bullet group, which receives the plant data and direction.
 */
using UnityEngine;

public class BulletGenerator : MonoSingleton<BulletGenerator>
{

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SpawnBullet(Transform start, Transform target, DataPlant dataplant)
    {
        if (MonoSingleton<GameMgr>.Instance.BulletType == 0)
        {
            GameObject bullet = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_BULLET, transform);
            Vector3 dir = (target.position - start.position).normalized;
            bullet.transform.up = dir;
            bullet.transform.position = start.position;
            bullet.GetComponent<Bullet>().Init(dataplant.id, dataplant.atk);
            // The force is the unit direction times 5000, so launch strength does not depend on
            // the distance to the target.
            bullet.GetComponent<Rigidbody2D>().AddForce((target.position - start.position).normalized * 5000);
        }
        else
        {
            GameObject bullet = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_BULLET_GROUP, transform);
            bullet.transform.position = start.position;
            Vector3 dir = (target.position - start.position).normalized;
            bullet.transform.up = dir; bullet.GetComponent<BulletGroup>().Init(dataplant, dir);

        }

    }


}
