/*
 * Manages the player's four weapons, indexed 0 to 3 as unarmed, pistol, shotgun and rifle. Ammo
 * and the selected index are loaded from the GlobalVars object in Start and written back in
 * OnDestroy. Update picks the index from number keys and fires on Fire1 when ammo and the cooldown
 * flag allow. FixedUpdate turns the body toward the mouse point that Update stored. Shoot spawns
 * bullets for the current gun and starts a coroutine that re-enables firing after that gun's
 * firerate.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GunHandler : MonoBehaviour
{
    Animator anim;

    public GameObject player;
    Rigidbody2D rb;
    public Camera cam;
    SpriteRenderer sr;

    Vector2 mousePos;

    public Transform firepoint;
    public GameObject bulletPrefab;

    private int currentGun;
    private bool canShoot;

    private float bulletForce = 20f;
    private float firerate = 0.05f;
    private class Gun
    {
        public Gun(string name, int dmg, int ammo, float firerate)
        {
            this.name = name;
            this.dmg = dmg;
            this.ammo = ammo;
            this.firerate = firerate;
        }
        public string name { get; set; }
        public int dmg { get; set; }
        public int ammo { get; set; }
        public float firerate { get; set; }

    }

    /// <summary>
    /// The position in this list is the gun number shared by SwitchGun, the animator, PickupGun,
    /// OnDestroy and Shoot's audio lookup, so the order Start adds guns matters.
    /// </summary>
    List<Gun> Guns = new List<Gun>();
    GlobalVars globalVars;

    private AudioSource[] audioSources;

    // Start is called before the first frame update
    void Start()
    {
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        
        Gun unarmed = new Gun("unarmed", 0, 0, 0f);
        Gun pistol = new Gun("pistol", 13, globalVars.pistolAmmo, .10f);
        Gun shotgun = new Gun("shotgun", 26, globalVars.shotgunAmmo, 1f);
        Gun rifle = new Gun("rifle", 51, globalVars.rifleAmmo, 1.25f);
        
        Guns.Add(unarmed);
        Guns.Add(pistol);
        Guns.Add(shotgun);
        Guns.Add(rifle);
        
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 0.2f, player.transform.position.z);
        currentGun = globalVars.currentGun;
        // SwitchGun sets an animator parameter, so it has to run after anim is fetched above.
        SwitchGun(currentGun);
        canShoot = true;

        audioSources = GetComponents<AudioSource>();
    }

    void OnDestroy() {
        // Skipped when dead or paused so the stored values stay as they were at level start;
        // indices 1 to 3 feed the three ammo fields, and unarmed has none.
        if(player.GetComponent<PlayerController>().isDead() || globalVars.paused) return;
        globalVars.pistolAmmo = Guns[1].ammo;
        globalVars.shotgunAmmo = Guns[2].ammo;
        globalVars.rifleAmmo = Guns[3].ammo;
        globalVars.currentGun = currentGun;
    }

    // Update is called once per frame
    void Update()
    {
        if(globalVars.bossDeadLol) return;

        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

        // GetKey is true every frame the key is held; with several held, later checks win, so 0
        // beats 3, 3 beats 2 and 2 beats 1.
        if(Input.GetKey(KeyCode.Alpha1)) 
            SwitchGun(1);
        if(Input.GetKey(KeyCode.Alpha2)) 
            SwitchGun(2);
        if(Input.GetKey(KeyCode.Alpha3)) 
            SwitchGun(3);
        if(Input.GetKey(KeyCode.Alpha0)) 
            SwitchGun(0);

        if(Input.GetButtonDown("Fire1")) {
            if(globalVars.paused) return;
            if(Guns.ElementAt(currentGun).ammo > 0 && canShoot) {
                Guns.ElementAt(currentGun).ammo--;
                Shoot();
            }
        }
        
        // Holding Tab sets pistol and shotgun ammo to 1,000,000 and rifle ammo to 100,000 by
        // selecting each gun in turn, then leaves the pistol selected.
        if(Input.GetKey(KeyCode.Tab)) {
            SwitchGun(1);
            Guns.ElementAt(currentGun).ammo = 1000000;
            SwitchGun(2);
            Guns.ElementAt(currentGun).ammo = 1000000;
            SwitchGun(3);
            Guns.ElementAt(currentGun).ammo = 100000;
            SwitchGun(1);
        }
        if(Input.GetKey(KeyCode.LeftControl)) {
            SwitchGun(1);
            Guns.ElementAt(currentGun).ammo = 34;
            SwitchGun(2);
            Guns.ElementAt(currentGun).ammo = 6;
            SwitchGun(3);
            Guns.ElementAt(currentGun).ammo = 4;
            SwitchGun(1);
        }
    }
    
    void FixedUpdate()
    {
        if(globalVars.bossDeadLol) return;

        Vector2 lookDir = mousePos - rb.position;
        // Subtracting 90 degrees aims the sprite's up axis at the cursor, so angle runs from -270
        // to 90; cursor to the right gives 0 - 90 = -90, not flipped, and straight up gives 0,
        // flipped.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;

        //sprite flip
        if(angle < 0 && angle > -180) {
            sr.flipX = false;
        } else {
            sr.flipX = true;
        }
        
        rb.rotation = angle;
    }

    /// <summary>
    /// gunType must be 0 to 3; ElementAt throws for any other index.
    /// </summary>
    public void PickupGun(int gunType, int ammo) {
        Guns.ElementAt(gunType).ammo += ammo;
    }

    void SwitchGun(int gunType) {
        anim.SetInteger("currentGun", gunType);
        this.currentGun = gunType;
    }

    void Shoot() {
        if(!canShoot) return;
        if(currentGun == 1) {
            GameObject bullet = Instantiate(bulletPrefab, firepoint.position, firepoint.rotation);
            bullet.GetComponent<Bullet>().damage = Guns.ElementAt(currentGun).dmg;
            bullet.GetComponent<Rigidbody2D>().AddForce(firepoint.up * bulletForce, ForceMode2D.Impulse);
        }
        if(currentGun == 2) {
            // Three pellets, each turned by a whole-degree offset from Random.Range's integer
            // overload (-15 to 14) and pushed along its own rotated up axis.
            for(int i = 0; i <= 2; i++) {
                GameObject bullet = Instantiate(bulletPrefab, firepoint.position, firepoint.rotation);
                bullet.transform.Rotate(0, 0, Random.Range(-15,15));
                bullet.GetComponent<Bullet>().damage = Guns.ElementAt(currentGun).dmg;
                bullet.GetComponent<Rigidbody2D>();
                bullet.GetComponent<Rigidbody2D>().AddForce(bullet.transform.up * bulletForce, ForceMode2D.Impulse);
            }
        }
        if(currentGun == 3) {
            GameObject bullet = Instantiate(bulletPrefab, firepoint.position, firepoint.rotation);
            bullet.GetComponent<Bullet>().damage = Guns.ElementAt(currentGun).dmg;
            bullet.GetComponent<Rigidbody2D>().AddForce(firepoint.up * bulletForce * 3, ForceMode2D.Impulse);
        }
        // AudioSource components are matched by order: first pistol, second shotgun, third rifle.
        AudioSource.PlayClipAtPoint(audioSources[currentGun - 1].clip, transform.position);
        canShoot = false;
        StartCoroutine(ShootDelay());
    }

    public string GetCurrentGunName() {
        return Guns.ElementAt(currentGun).name;
    }

    public int GetCurrentAmmo() {
        return Guns.ElementAt(currentGun).ammo;
    }

    /// <summary>
    /// The delay is read as soon as the coroutine starts, so it is the firing gun's rate: 0.1 s for
    /// the pistol, 1.25 s for the rifle. WaitForSeconds counts scaled time.
    /// </summary>
    IEnumerator ShootDelay() {
        yield return new WaitForSeconds(Guns.ElementAt(currentGun).firerate);
        canShoot = true;
    }
}
