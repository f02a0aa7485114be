/*
 * Drives the boss's aiming and firing and lets BossScene move it. Each frame a ray toward the
 * player decides line of sight. On a hit it turns the turret toward the player and, while canShoot
 * is set, fires at most fireRate shots per second. BossScene changes canShoot, waveForce, fireRate
 * and range between stages, calls TeleportTo and watches banished.
 */
using UnityEngine;
using static Unity.Mathematics.math;
using Unity.Mathematics;

public class LordMidnightMoveset : MonoBehaviour
{
    private GameObject player;
    private Animator anim;

    public float range;
    public int waveDamage;
    public float waveForce;
    Vector2 direction;

    public GameObject turret;
    public GameObject bullet;
    public Transform firepoint;
    public LayerMask layerMask;

    public float fireRate;
    private float nextTimeToFire = 0f;
    public bool canShoot;
    public bool banished;

    // Start is called before the first frame update
    void Start()
    {
        // This is a global setting: layers 9 and 6 stop colliding with each other.
        Physics2D.IgnoreLayerCollision(9, 6);
        player = GameObject.FindGameObjectWithTag("Player");
        anim = gameObject.GetComponent<Animator>();
        // The boss starts immune to bullets until BossScene.Stage3 clears the flag.
        gameObject.GetComponent<Enemy>().invincible = true;
        banished = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = player.transform.position;
        direction = playerPos - (Vector2)transform.position;

        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, direction, range, layerMask);
        if (hitInfo)
        {
            if(hitInfo.collider.gameObject.tag == "Player")
            {
                turret.transform.up = direction;
                if (canShoot)
                {
                    if (Time.time > nextTimeToFire)
                    {
                        // For example, fireRate 1.17 gives a gap of about 0.85 s between shots. A
                        // fireRate of 0 makes the gap infinite, so no further shot fires.
                        nextTimeToFire = Time.time + 1f / fireRate;
                        Shoot();
                    }
                }
            }
        }
    }

    private void Shoot()
    {
        GameObject newbullet = Instantiate(bullet, firepoint.position, quaternion.identity);
        newbullet.GetComponent<FireProjectile>().dmg = waveDamage;
        // The force is applied once in the default Force mode. Normalising the direction keeps the
        // push the same at any distance; only waveForce scales it.
        newbullet.GetComponent<Rigidbody2D>().AddForce(direction.normalized * waveForce);
    }

    /// <summary>
    /// Sets the flag that makes BossScene load GameComplete.
    /// </summary>
    private void Banish()
    {
        banished = true;
    }

    public void TeleportTo(float x, float y)
    {
        anim.SetTrigger("teleporting");
        Vector2 pos = new Vector2(x, y);
        transform.position = pos;
    }
}
