/*
 * Once StartShootingCannon is called, a bullet is spawned at bulletFirePos every 1.5 s, starting
 * after 1 s. Each bullet is parented to the cannon and handed the player's current y, the right
 * limit, the vertical clamp bounds and the player transform. Each bullet is destroyed after 30 s.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour
{
    public Transform player;
    public GameObject bulletToFire;
    public Transform bulletFirePos;
    public Transform rightMostPos;
    public Transform upMax;
    public Transform downMin;
    void Start()
    {
        
    }

    void FireBullet()
    {
        GameObject bullet = Instantiate(bulletToFire,bulletFirePos.position,Quaternion.identity);
        bullet.transform.SetParent(this.transform);
        bullet.GetComponent<CannonBulletScript>().StartMovingUpwards(player.position.y, rightMostPos.position.x,upMax.transform.position.y,downMin.transform.position.y, player);
        Destroy(bullet, 30);
    }

    public void StartShootingCannon()
    {
        // Each call adds another repeating schedule. StopShootingCannon cancels every pending
        // FireBullet by name.
        InvokeRepeating("FireBullet", 1, 1.5f);
    }
    public void StopShootingCannon()
    {
        CancelInvoke("FireBullet");
    }

    public void ResetLater()
    {
    }
}
