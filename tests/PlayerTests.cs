/*
 * Exercises the player in Level1: walking and running, death and its menu, pickups, HUD text,
 * checkpoints, the level exit, which values GlobalVars carries between scenes, and the debug keys.
 * The GlobalVars returned by Play.Level1 is expected to stay the same object across scene loads,
 * so a test can set values on it before the starting frame or read them after a load. Input is
 * either pressed for single frames through Play.Hold or set with Input.SetAxis and Input.Hold and
 * cleared with ReleaseAll.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void WalkAndRun()
    {
        // Values put on GlobalVars before the starting frame are expected on the player: hp 70,
        // speed 4 and reach 2, with runSpeed twice moveSpeed.
        GlobalVars globalVars = Play.Level1(start: false);
        globalVars.playerHP = 70;
        globalVars.playerSpeed = 4;
        globalVars.playerReach = 2;
        var player = Object.FindObjectOfType<PlayerController>();
        // startCoords must become the player's position on that starting frame.
        player.startCoords = new Vector2(2, 3);
        EngineLoop.Run(1);
        Assert.Equal((70, 4f, 8f, 2f), (player.hp, player.moveSpeed, player.runSpeed, player.reach));
        Assert.Equal(new Vector2(2, 3), (Vector2)player.transform.position);

        // The first frame is not measured; the next 50 are expected to move x by exactly -4, and
        // by -8 with LeftShift held, so each frame covers speed × 0.02.
        Input.SetAxis("Horizontal", -1);
        EngineLoop.Run(1);
        float x = player.transform.position.x;
        EngineLoop.Run(50);
        Assert.Equal(x - 4, player.transform.position.x, 3);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(player.GetComponent<Animator>().GetBool("Running"));

        Input.Hold("LeftShift");
        x = player.transform.position.x;
        EngineLoop.Run(50);
        Assert.Equal(x - 8, player.transform.position.x, 3);

        Input.ReleaseAll();
        // Reversing the axis unflips the sprite within one frame; with no input, Running turns
        // off.
        Input.SetAxis("Horizontal", 1);
        EngineLoop.Run(1);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Input.ReleaseAll();
        EngineLoop.Run(1);
        Assert.False(player.GetComponent<Animator>().GetBool("Running"));
    }

    [Fact]
    public void Death()
    {
        GlobalVars globalVars = Play.Level1();
        globalVars.playerHP = 40;
        // Zero hp must stop time (scale 0) within 3 frames and bring up a DeathSplash.
        DeathSplash Die()
        {
            Object.FindObjectOfType<PlayerController>().hp = 0;
            EngineLoop.Run(3);
            Assert.Equal(0, Time.timeScale);
            return Object.FindObjectOfType<DeathSplash>();
        }

        // RestartLevel brings back Level1 at full hp 100, not the 40 put on globalVars, with time
        // running again.
        Die().RestartLevel();
        EngineLoop.Run(2);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(100, Object.FindObjectOfType<PlayerController>().hp);
        Assert.Equal(1, Time.timeScale);

        Die().GoToMainMenu();
        EngineLoop.Run(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Pickups()
    {
        Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        // A health pack at (0, 1) and gunType 1 ammo at (1, 0): both are expected to turn yellow
        // while the player is near, white when it moves to x -5, and to be used up by a single E
        // press.
        var pack = new GameObject("HealthPack", typeof(HealthPack), typeof(SpriteRenderer), typeof(AudioSource));
        pack.transform.position = new Vector3(0, 1);
        pack.GetComponent<HealthPack>().healthToAdd = 25;
        var ammo = new GameObject("Ammo", typeof(Target), typeof(SpriteRenderer), typeof(AudioSource));
        ammo.transform.position = new Vector3(1, 0);
        ammo.GetComponent<Target>().gunType = 1;
        ammo.GetComponent<Target>().ammoToAdd = 10;
        var pickups = new[] { pack, ammo };

        EngineLoop.Run(2);
        Assert.All(pickups, p => Assert.Equal(Color.yellow, p.GetComponent<SpriteRenderer>().color));
        player.transform.position = new Vector3(-5, 0);
        EngineLoop.Run(2);
        Assert.All(pickups, p => Assert.Equal(Color.white, p.GetComponent<SpriteRenderer>().color));
        player.transform.position = new Vector3(0, 0);
        EngineLoop.Run(2);
        Play.Hold(1, "E");
        // 25 hp on 100 gives 125, above the starting value, and 10 rounds on the pistol's 34 give
        // 44.
        Assert.Equal(125, player.hp);
        Assert.Equal(44, Object.FindObjectOfType<GunHandler>().GetCurrentAmmo());
        Assert.DoesNotContain(pickups, EngineLoop.Holds);
    }

    [Fact]
    public void Hud()
    {
        Play.Level1();
        // Checked after one more frame; the ammo label names the current gun in capitals, and
        // Alpha0 shows UNARMED followed by an empty line.
        EngineLoop.Run(1);
        var health = Object.FindObjectOfType<HealthCounter>().GetComponent<TMP_Text>();
        var ammo = Object.FindObjectOfType<AmmoCounter>().GetComponent<TMP_Text>();
        Assert.Equal(("Health:\n100", "PISTOL:\n34"), (health.text, ammo.text));
        Object.FindObjectOfType<PlayerController>().hp = 42;
        Play.Hold(1, "Alpha2");
        Assert.Equal(("Health:\n42", "SHOTGUN:\n6"), (health.text, ammo.text));
        Play.Hold(1, "Alpha0");
        Assert.Equal("UNARMED\n", ammo.text);
    }

    [Fact]
    public void Checkpoints()
    {
        Play.Level1();
        Transform player = Object.FindObjectOfType<PlayerController>().transform;
        // A checkpoint trigger at (-4, 0) and a fall detector straight below it at (-4, -6);
        // touching the detector must put the player back on the checkpoint.
        foreach ((string tag, float y) in new[] { ("Checkpoint", 0f), ("FallDetector", -6f) })
        {
            var trigger = new GameObject(tag, typeof(BoxCollider2D)) { tag = tag };
            trigger.GetComponent<BoxCollider2D>().isTrigger = true;
            trigger.transform.position = new Vector3(-4, y);
        }
        player.position = new Vector3(-4, 0);
        EngineLoop.Run(2);
        player.position = new Vector3(-4, -6);
        EngineLoop.Run(2);
        Assert.Equal(new Vector2(-4, 0), (Vector2)player.position);
    }

    [Fact]
    public void NextLevelAndCarryOver()
    {
        GlobalVars globalVars = Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        player.hp = 64;
        // One pistol shot and a switch to the shotgun before the exit, so that Level2 can show hp
        // 64, the shotgun with 6 rounds and pistolAmmo 33 carried over.
        Play.Hold(1, "Fire1");
        Play.Hold(1, "Alpha2");
        // x 11.2 is expected to reach the exit: Level2 is active two frames later.
        player.transform.position = new Vector3(11.2f, 0);
        EngineLoop.Run(2);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Same(globalVars, Object.FindObjectOfType<GlobalVars>());

        EngineLoop.Run(1);
        var gun = Object.FindObjectOfType<GunHandler>();
        Assert.Equal((64, "shotgun", 6, 33), (Object.FindObjectOfType<PlayerController>().hp, gun.GetCurrentGunName(), gun.GetCurrentAmmo(), globalVars.pistolAmmo));
        globalVars.Defaults();
        Assert.Equal((100, 5f, 1.5f, 34, 6, 4, 1), (globalVars.playerHP, globalVars.playerSpeed, globalVars.playerReach,
            globalVars.pistolAmmo, globalVars.shotgunAmmo, globalVars.rifleAmmo, globalVars.currentGun));
    }

    [Fact]
    public void NoCarryOverAfterDeathOrRestartFromPause()
    {
        GlobalVars globalVars = Play.Level1();
        void Spend()
        {
            Object.FindObjectOfType<PlayerController>().hp = 50;
            Play.Hold(1, "Fire1");
        }

        // Spent hp and ammo must not carry over when the level restarts with R from the pause
        // menu, nor when the player dies and Level2 is loaded straight after.
        Spend();
        Play.Hold(1, "Escape");
        Play.Hold(1, "R");
        EngineLoop.Run(1);
        Assert.Equal((100, 34), (globalVars.playerHP, globalVars.pistolAmmo));

        Spend();
        Object.FindObjectOfType<PlayerController>().hp = 0;
        EngineLoop.Run(1);
        SceneManager.LoadScene("Level2");
        EngineLoop.Run(1);
        Assert.Equal((100, 34), (globalVars.playerHP, globalVars.pistolAmmo));
    }

    [Fact]
    public void DebugKeys()
    {
        Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        var gun = Object.FindObjectOfType<GunHandler>();
        // Switches to each gun in turn with Alpha1 to Alpha3 and reads its ammo.
        int[] Ammo() => new[] { "Alpha1", "Alpha2", "Alpha3" }.Select(key => { Play.Hold(1, key); return gun.GetCurrentAmmo(); }).ToArray();

        // Tab sets hp to int.MaxValue and the ammo to 1000000, 1000000 and 100000; LeftControl
        // sets hp to 300 and restores 34, 6 and 4; C heals from 5 back up to 300.
        Play.Hold(1, "Tab");
        Assert.Equal(int.MaxValue, player.hp);
        Assert.Equal(new[] { 1000000, 1000000, 100000 }, Ammo());
        Play.Hold(1, "LeftControl");
        Assert.Equal(300, player.hp);
        Assert.Equal(new[] { 34, 6, 4 }, Ammo());
        player.hp = 5;
        Play.Hold(1, "C");
        Assert.Equal(300, player.hp);

        // F1 to F7 are expected to jump to these scenes in order, one frame after each previous
        // load.
        string[] scenes = { "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "GameComplete" };
        for (int i = 0; i < scenes.Length; i++)
        {
            EngineLoop.Run(1);
            Play.Hold(1, "F" + (i + 1));
            Assert.Equal(scenes[i], SceneManager.GetActiveScene().name);
        }
    }
}
