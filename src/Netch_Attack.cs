/*
 * Handles the Netch's ranged attack. Each frame it casts a ray toward the player within range.
 * When the first masked hit is the player, it aims the turret and fires a FireProjectile pushed
 * toward the player by waveForce. The fixed fireRate of 0.5 allows one shot every 2 s.
 */
using UnityEngine;
using static Unity.Mathematics.math;
using Unity.Mathematics;

public class Netch_Attack : MonoBehaviour
{
    public float range;
    /// <summary>
    /// The interval is 1 / fireRate, so 0.5 means a 2 s gap between shots.
    /// </summary>
    private float fireRate = 0.5f;
    private GameObject player;
    Vector2 direction;
    public int waveDamage;
    public float waveForce;
    

    public GameObject turret;
    public GameObject bullet;
    public Transform firepoint;
    public LayerMask layerMask;
    private float nextTimeToFire = 0f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = player.transform.position;
        direction = playerPos - (Vector2) transform.position;

        // Nothing happens when the first collider in layerMask is not the player, including when
        // the player is out of range.
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position,direction, range, layerMask);
        if (hitInfo)
        {
            if (hitInfo.collider.gameObject.tag == "Player")
            {
                turret.transform.up = direction;
                // The first shot fires as soon as the player is seen, because nextTimeToFire
                // starts at 0.
                if (Time.time > nextTimeToFire)
                {
                    nextTimeToFire = Time.time + 1f / fireRate;
                    Shoot();
                }
            }
        }
    }

    private void Shoot()
    {
        GameObject newbullet =Instantiate(bullet, firepoint.position, quaternion.identity);
        newbullet.GetComponent<FireProjectile>().dmg = waveDamage;
        newbullet.GetComponent<Rigidbody2D>().AddForce(direction.normalized * waveForce);
    }
}
