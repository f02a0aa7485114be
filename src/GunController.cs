/*
 * Aims the gun at the mouse and fires it. Update saves the mouse's world position. On a Fire1
 * press with ammo left and no cooldown, it spends one round and calls Shoot. FixedUpdate turns the
 * rigidbody toward the saved point and flips the sprite for the left side. Shoot spawns bullets by
 * guntype, gives them damage and an impulse, and then blocks firing for firerate seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Unity.Mathematics.math;
using Unity.Mathematics;


public class GunController : MonoBehaviour
{
    public GameObject player;
    public float bulletForce = 20f;

    public Rigidbody2D rb;
    public Camera cam;
    private SpriteRenderer sr;
    Vector2 mousePos;

    public Transform firepoint;
    public GameObject bulletPrefab;

    public int maxAmmo;
    public int curAmmo;
    public string guntype;
    public int damage;
    public float firerate;
    bool canShoot;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        canShoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

        // GetButtonDown fires once per press, so holding the button does not auto-fire.
        if(Input.GetButtonDown("Fire1") && curAmmo > 0 && canShoot)
        {
            curAmmo--;
            Shoot();
        }
    }

    void FixedUpdate()
    {
        Vector2 lookDir = mousePos - rb.position;
        // Atan2 measures from +x, and the 90° offset aims the sprite's up axis. A mouse straight
        // right gives -90, straight left 90, straight up 0 and straight down -180.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x)* Mathf.Rad2Deg-90f;


        // Only angles strictly between -180 and 0, meaning the mouse is to the right, leave the
        // sprite unflipped; exactly up or down counts as flipped.
        if ((angle < 0f && angle > -180f))
        {
            sr.flipX = false;
        }
        else
        {
            sr.flipX = true;
        }

        rb.rotation = angle;

    }

    void Shoot()
    {
        if (canShoot == false)
        {
            return;
        }

        if(guntype == "pistol")
        {
            GameObject bullet = Instantiate(bulletPrefab, firepoint.position, firepoint.rotation);
            bullet.GetComponent<Bullet>().damage = damage;
            bullet.GetComponent<Rigidbody2D>().AddForce(firepoint.up * bulletForce, ForceMode2D.Impulse);
        }
        
        if(guntype == "shotgun")
        {
            // Fires three pellets (i = 0, 1, 2). Each is turned by a random whole number of
            // degrees from -15 to 14, since the int Range excludes its maximum. Each is pushed
            // along its own rotated up axis.
            for(int i = 0; i <= 2; i++)
            {
                GameObject bullet = Instantiate(bulletPrefab, firepoint.position, firepoint.rotation);
                bullet.transform.Rotate(0,0, UnityEngine.Random.Range(-15,15), Space.Self);
                bullet.GetComponent<Bullet>().damage = damage;
                bullet.GetComponent<Rigidbody2D>();
                bullet.GetComponent<Rigidbody2D>().AddForce(bullet.transform.up * bulletForce, ForceMode2D.Impulse);
            }
        }
        
        canShoot = false;
        StartCoroutine(ShootDelay());
    }

    IEnumerator ShootDelay()
    {
        yield return new WaitForSeconds(firerate);

        canShoot = true;
    }
}
