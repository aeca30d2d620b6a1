/*
 * Fires one plant volley from a pool of three bullets. Init picks one of five random layouts,
 * places and activates the bullets it uses, splits the plant's attack among them and pushes each
 * one along v. Each bullet then calls HideBullet as it ends, and the group returns itself to the
 * pool once the last active bullet is gone. Init must run before any HideBullet call, because it
 * sets the live-bullet count.
 */
using UnityEngine;

public class BulletGroup : UIUtilBase
{
    /// <summary>
    /// Bullets of the current volley still in flight. Init sets it and HideBullet lowers it.
    /// </summary>
    private int curBulletCount;
    /// <summary>
    /// Needs at least three entries, since layouts 3 and 4 use indices 0 to 2.
    /// </summary>
    public Bullet[] bullets;

    public void Init(DataPlant data, Vector3 v)
    {
        // The integer form of Random.Range excludes the upper bound, so the result is 0 to 4 and
        // each of the five layouts is equally likely.
        int random = Random.Range(0, 5);
        switch (random)
        {
            case 0:
            curBulletCount = 1;
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(false);
            bullets[2].gameObject.SetActive(false);
            bullets[0].transform.localPosition = Vector3.zero;
            bullets[0].Init(data.id, data.atk);
            // Every layout applies the same single push of v * 5000; a unit direction gives a
            // force of magnitude 5000.
            bullets[0].GetComponent<Rigidbody2D>().AddForce(v * 5000);
            break;
            case 1:
            curBulletCount = 2;
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(false);
            bullets[0].transform.localPosition = new Vector3(-30, 0);
            bullets[1].transform.localPosition = new Vector3(30, 0);
            for (int i = 0; i < 2; i++)
            {
                // Two bullets each carry half the attack, so the volley still totals atk.
                bullets[i].Init(data.id, data.atk * 0.5f);
                bullets[i].GetComponent<Rigidbody2D>().AddForce(v * 5000);
            }
            break;
            case 2:
            curBulletCount = 2;
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(false);
            bullets[0].transform.localPosition = new Vector3(0, 30);
            bullets[1].transform.localPosition = new Vector3(0, -15);
            for (int i = 0; i < 2; i++)
            {
                bullets[i].Init(data.id, data.atk * 0.5f);
                bullets[i].GetComponent<Rigidbody2D>().AddForce(v * 5000);
            }
            break;
            case 3:
            curBulletCount = 3;
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[0].transform.localPosition = new Vector3(0, 30);
            bullets[1].transform.localPosition = new Vector3(30, 0);
            bullets[2].transform.localPosition = new Vector3(-30, 0);
            for (int i = 0; i < 3; i++)
            {
                // Dividing by 3d splits the attack three ways, so atk 90 gives 30 per bullet.
                bullets[i].Init(data.id, data.atk / 3d);
                bullets[i].GetComponent<Rigidbody2D>().AddForce(v * 5000);
            }
            break;
            case 4:
            curBulletCount = 3;
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[0].transform.localPosition = new Vector3(0, 45);
            bullets[1].transform.localPosition = new Vector3(0, 0);
            bullets[2].transform.localPosition = new Vector3(0, -45);
            for (int i = 0; i < 3; i++)
            {
                bullets[i].Init(data.id, data.atk / 3d);
                bullets[i].GetComponent<Rigidbody2D>().AddForce(v * 5000);
            }
            break;
        }
    }
    public void HideBullet()
    {
        // Called once per bullet. After a three-bullet volley, the third call brings the count to
        // zero and the whole group goes back to the pool under its current parent.
        curBulletCount--;
        if (curBulletCount <= 0)
        {
            PoolMgr.Instance.JoinPool(gameObject, transform.parent);
        }
    }
}
