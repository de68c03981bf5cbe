/*
 * Spawns bombs at bombDropPos on a repeating timer and parents them under bombParent. Explosions
 * are spawned under explosionParent and remove themselves later. The dropBombs flag gates both
 * kinds of spawn.
 */
using UnityEngine;

public class DropBombs : MonoBehaviour
{
    public bool dropBombs;

    public GameObject bombPrefab;
    public Transform bombParent;
    public Transform bombDropPos;

    public GameObject explosionPrefab;
    public Transform explosionParent;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void StartDroppingBombsFaster()
    {
        // Cancelling first keeps a single repeating schedule, so restarting never doubles the drop
        // rate; this variant drops its first bomb after 1.2s instead of 1.5s.
        CancelInvoke("DropBomb");
        dropBombs = true;
        InvokeRepeating("DropBomb", 1.2f, 1.5f); 
    }

    public void StartDroppingBombs()
    {
        CancelInvoke("DropBomb");
        dropBombs = true;
        InvokeRepeating("DropBomb", 1.5f, 1.5f);
    }

    public void StopDroppingBombs()
    {
        CancelInvoke("DropBomb");
        dropBombs = false;
    }


    /// <summary>
    /// Hides both parents, and every child with them, without destroying anything.
    /// </summary>
    public  void DeactivateBombs()
    {

        explosionParent.gameObject.SetActive(false);
        bombParent.gameObject.SetActive(false);
    }


    public void DestroyBombsAndExplosions()
    {
        foreach (Transform t in explosionParent)
        {
            Destroy(t.gameObject);
        }

        foreach (Transform t in bombParent)
        {
            Destroy(t.gameObject);
        }
    }

    void DropBomb()
    {
        if (!dropBombs)
            return;


        GameObject bomb = Instantiate(bombPrefab, bombDropPos.position, Quaternion.identity);
        // Gives the new bomb a reference back to this dropper.
        bomb.GetComponent<BombScript>().Setup(this);

        bomb.transform.SetParent(bombParent);
    }

    public void SetBombDropPos(Transform _pos)
    {
        bombDropPos = _pos;
    }

    public void InstantiateExplosion(Vector3 _pos)
    {

        // Once dropping has stopped, late explosion requests are ignored; otherwise each explosion
        // destroys itself after 5 seconds.
        if (!dropBombs)
            return;
        GameObject explosion = Instantiate(explosionPrefab, _pos, Quaternion.identity);
        explosion.transform.SetParent(explosionParent);

        Destroy(explosion, 5f);
    }
}
