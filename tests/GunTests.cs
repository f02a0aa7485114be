/*
 * Drives the player's gun through input: aiming at the mouse, firing each gun type, cooldowns,
 * ammo counts, and bullets meeting enemies. Fire wraps a one-frame Fire1 press and returns only
 * bullets that did not exist before it, so a new shot can be told apart from bullets still in
 * flight. The frame waits between shots are sized against each gun's cooldown, and each ammo
 * assert depends on the shots fired before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests
{
    /// <summary>Clicks Fire1 for one frame; returns the bullets that the click made.</summary>
    static GameObject[] Fire()
    {
        GameObject[] before = GameObject.FindGameObjectsWithTag("Bullet");
        Play.Hold(1, "Fire1");
        return GameObject.FindGameObjectsWithTag("Bullet").Except(before).ToArray();
    }

    [Fact]
    public void Guns()
    {
        Play.Level1();
        var gun = Object.FindObjectOfType<GunHandler>();
        Input.mousePosition = new Vector3(700, 300);
        EngineLoop.Run(3);
        // With the mouse at (700, 300), the rotation is expected to be -92.29 to 2 decimals and
        // the sprite not flipped; the mouse at x 100 later flips it.
        Assert.Equal(-92.29f, gun.GetComponent<Rigidbody2D>().rotation, 2);
        Assert.False(gun.GetComponent<SpriteRenderer>().flipX);

        // One pistol bullet at speed 20, nearly all along +x; a click straight after fires
        // nothing, and one round is spent (34 to 33).
        Vector2 pistolShot = Assert.Single(Fire()).GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(20, pistolShot.magnitude, 3);
        Assert.True(pistolShot.x > 19.9f);
        Assert.Empty(Fire());
        Assert.Equal(33, gun.GetCurrentAmmo());

        EngineLoop.Run(5);
        Play.Hold(1, "Alpha2");
        // The shotgun fires three pellets per click and spends one round of its 6; a click 25
        // frames later still fires nothing, leaving 5.
        Assert.Equal(3, Fire().Length);
        EngineLoop.Run(25);
        Assert.Empty(Fire());
        Assert.Equal(5, gun.GetCurrentAmmo());

        EngineLoop.Run(25);
        Play.Hold(1, "Alpha3");
        // One rifle bullet at speed 60; rifle ammo goes from 4 to 3.
        Vector2 rifleShot = Assert.Single(Fire()).GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(60, rifleShot.magnitude, 3);
        Assert.Equal(3, gun.GetCurrentAmmo());

        Input.mousePosition = new Vector3(100, 300);
        EngineLoop.Run(2);
        Assert.True(gun.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void NoShotWithoutAmmoOrWhilePaused()
    {
        // rifleAmmo is zeroed before the starting frame, so the rifle begins empty; Alpha0 then
        // unarms the player, and with the game paused the pistol keeps all 34 rounds.
        GlobalVars globalVars = Play.Level1(start: false);
        globalVars.rifleAmmo = 0;
        EngineLoop.Run(1);
        var gun = Object.FindObjectOfType<GunHandler>();
        Play.Hold(1, "Alpha3");
        Assert.Empty(Fire());
        Play.Hold(1, "Alpha0");
        Assert.Empty(Fire());

        Play.Hold(1, "Alpha1");
        Play.Hold(1, "Escape");
        Assert.Empty(Fire());
        Assert.Equal(34, gun.GetCurrentAmmo());
    }

    [Fact]
    public void StandaloneGun()
    {
        EngineLoop.Reset();
        var bullet = EngineLoop.Prefab("Bullet", typeof(Bullet), typeof(Rigidbody2D));
        bullet.tag = "Bullet";
        var gunObject = new GameObject("Gun", typeof(GunController), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Camera));
        var gun = gunObject.GetComponent<GunController>();
        gun.rb = gunObject.GetComponent<Rigidbody2D>();
        gun.cam = gunObject.GetComponent<Camera>();
        gun.firepoint = gunObject.transform;
        gun.bulletPrefab = bullet;
        gun.curAmmo = 2;
        gun.guntype = "shotgun";
        gun.damage = 7;
        gun.firerate = 0.5f;
        // With the mouse at x 100 this bare gun is expected to turn to rotation 90 and flip its
        // sprite, using the Camera on its own object.
        Input.mousePosition = new Vector3(100, 300);
        EngineLoop.Run(2);
        Assert.Equal(90, gun.rb.rotation, 3);
        Assert.True(gunObject.GetComponent<SpriteRenderer>().flipX);

        // As a shotgun, one click spends one round for three pellets, each carrying damage 7; a
        // click straight after fires nothing.
        GameObject[] pellets = Fire();
        Assert.Equal(3, pellets.Length);
        Assert.All(pellets, p => Assert.Equal(7, p.GetComponent<Bullet>().damage));
        Assert.Empty(Fire());
        Assert.Equal(1, gun.curAmmo);
        EngineLoop.Run(25);
        gun.guntype = "pistol";
        // With guntype set to pistol on the same object, one bullet heads along -x and the last
        // round is spent, so the click after 25 frames fires nothing.
        Vector2 shot = Assert.Single(Fire()).GetComponent<Rigidbody2D>().velocity;
        Assert.True(shot.x < -19.9f);
        EngineLoop.Run(25);
        Assert.Empty(Fire());
        Assert.Equal(0, gun.curAmmo);
    }

    [Fact]
    public void Bullets()
    {
        Play.Level1();
        var imp = Object.FindObjectOfType<Enemy>();
        Object.FindObjectOfType<GunHandler>().bulletPrefab.GetComponent<Bullet>().hitEffect.tag = "HitEffect";

        // 13 damage takes the imp from 30 to 17 hp, tints it red and leaves one hit effect; the
        // bullet itself is expected to be gone after that frame.
        Assert.False(EngineLoop.Holds(Play.Bullet(imp.transform.position, 13)));
        Assert.Equal(17, imp.hp);
        Assert.Equal(Color.red, imp.GetComponent<SpriteRenderer>().color);
        Assert.Single(GameObject.FindGameObjectsWithTag("HitEffect"));

        // Bullets on the player or in empty space must survive their frame and be gone within 500
        // frames; meanwhile 20 damage on the imp at 17 hp removes it.
        var passing = new[] { Play.Bullet(Object.FindObjectOfType<PlayerController>().transform.position, 13), Play.Bullet(new Vector3(-3, -3), 1), Play.Bullet(new Vector3(-3, -3), 1) };
        Assert.All(passing, b => Assert.True(EngineLoop.Holds(b)));
        Play.Bullet(imp.transform.position, 20);
        Assert.False(EngineLoop.Holds(imp.gameObject));
        EngineLoop.Run(500);
        Assert.DoesNotContain(passing, EngineLoop.Holds);
    }

    [Fact]
    public void InvincibleEnemyAndBossOutliveBullets()
    {
        Play.Level1();
        var imp = Object.FindObjectOfType<Enemy>();
        // While the imp is invincible, 50 damage changes neither its hp nor its colour, and the
        // bullet stays.
        imp.invincible = true;
        GameObject bullet = Play.Bullet(imp.transform.position, 50);
        Assert.Equal((30, Color.white), (imp.hp, imp.GetComponent<SpriteRenderer>().color));
        Assert.True(EngineLoop.Holds(bullet));

        imp.invincible = false;
        // Named Lord Midnight, the imp drops to 0 hp or below but is expected to stay in the
        // scene.
        imp.gameObject.name = "Lord Midnight";
        Play.Bullet(imp.transform.position, 50);
        Assert.True(imp.hp <= 0);
        Assert.True(EngineLoop.Holds(imp.gameObject));
    }
}
