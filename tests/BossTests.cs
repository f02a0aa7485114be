/*
 * Plays the Level1 boss fight from the trigger to the GameComplete scene in one test, building the
 * arena by hand from tagged objects. The boss starts inactive, walking onto the trigger is
 * expected to wake it, and the scene's stage counter is checked after each step: waiting reaches
 * stage 1, and destroying each seven-minion wave moves it on. A bullet on the shield and a heavy
 * shot on the boss then end the fight. The asserts hang on exact frame counts, so the Run lengths
 * and their order matter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests
{
    /// <summary>
    /// Name and tag are the same string, so each call gives one object that can be found by that
    /// tag.
    /// </summary>
    static GameObject Tagged(string tag, params System.Type[] components) => new GameObject(tag, components) { tag = tag };

    [Fact]
    public void BossFight()
    {
        GlobalVars globalVars = Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        var gun = Object.FindObjectOfType<GunHandler>();
        var trigger = Tagged("BossTrigger", typeof(BossTrigger), typeof(BoxCollider2D));
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        trigger.transform.position = new Vector3(-3, 0);
        GameObject mainCamera = Tagged("MainCamera"), ui = Tagged("UI"), wave1Group = Tagged("S1Mins"), wave2Group = Tagged("S2Mins");
        var shield = Tagged("BossShield", typeof(BossShield), typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D));
        shield.GetComponent<BossShield>().DissolveEffect = EngineLoop.Prefab("Dissolve");
        shield.GetComponent<BossShield>().DissolveEffect.tag = "Dissolve";
        shield.transform.position = new Vector3(0, -4);

        var boss = new GameObject("Lord Midnight", typeof(Enemy), typeof(LordMidnightMoveset), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D),
            typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)) { tag = "Enemy", layer = Scenes.EnemyLayer };
        boss.SetActive(false);
        boss.GetComponent<Enemy>().hp = 336;
        var moveset = boss.GetComponent<LordMidnightMoveset>();
        (moveset.turret, moveset.firepoint, moveset.range, moveset.fireRate, moveset.layerMask) = (boss, boss.transform, 30, 1, 1 << Scenes.PlayerLayer);
        var scene = Tagged("BossSceneManager", typeof(BossScene)).GetComponent<BossScene>();
        scene.LordMidnight = boss;
        scene.bossDeathCam = EngineLoop.Prefab("DeathCam");
        scene.bossDeathCam.tag = "DeathCam";
        GameObject[] Wave() => Enumerable.Range(0, 7).Select(i => Tagged("Minion", typeof(TheBossCaresAboutMe))).ToArray();
        GameObject[] wave1 = Wave(), wave2 = Wave();
        EngineLoop.Run(1);

        player.transform.position = trigger.transform.position;
        EngineLoop.Run(1);
        Assert.True(boss.activeSelf);
        // The stage is still 0 after 140 frames and must be 1 after 20 more, so the switch falls
        // between those two counts.
        EngineLoop.Run(140);
        Assert.Equal(0, scene.stage);
        EngineLoop.Run(20);
        Assert.Equal((1, new Vector2(12, 128), true, new Vector2(12, 128)),
            (scene.stage, (Vector2)boss.transform.position, moveset.canShoot, (Vector2)wave1Group.transform.position));
        EngineLoop.Run(50);
        Assert.True(player.GetComponent<Camera>().orthographicSize >= 10);

        foreach (GameObject minion in wave1) Object.Destroy(minion);
        EngineLoop.Run(2);
        Assert.Equal((2, new Vector2(48, 128), 250f, new Vector2(48, 128)),
            (scene.stage, (Vector2)boss.transform.position, moveset.waveForce, (Vector2)wave2Group.transform.position));
        foreach (GameObject minion in wave2) Object.Destroy(minion);
        EngineLoop.Run(2);
        Assert.Equal((3, true, false, 1.17f, 50f),
            (scene.stage, shield.GetComponent<Animator>().GetBool("break"), boss.GetComponent<Enemy>().invincible, moveset.fireRate, moveset.range));

        Assert.False(EngineLoop.Holds(Play.Bullet(shield.transform.position, 13)));
        Assert.Single(GameObject.FindGameObjectsWithTag("Dissolve"));

        GameObject stray = Play.Bullet(new Vector3(-30, -30), 1);
        Play.Bullet(boss.transform.position, 400);
        Vector3 playerAt = player.transform.position;
        float gunAngle = gun.GetComponent<Rigidbody2D>().rotation;
        // Aim and move input are given during the death sequence so that the last assert can show
        // that they move neither the player nor the gun.
        Input.mousePosition = new Vector3(700, 300);
        Input.SetAxis("Horizontal", 1);
        EngineLoop.Run(10);
        Assert.False(moveset.canShoot);
        Assert.False(EngineLoop.Holds(stray));
        Assert.Equal((false, false, true), (mainCamera.activeSelf, ui.activeSelf, globalVars.bossDeadLol));
        // The death camera is expected at the boss's stage-2 spot (48, 128), pulled back to z -10.
        Assert.Equal(new Vector3(48, 128, -10), GameObject.FindGameObjectWithTag("DeathCam").transform.position);
        Assert.Equal((playerAt, gunAngle), (player.transform.position, gun.GetComponent<Rigidbody2D>().rotation));

        // Banish is sent by name; one frame later the active scene must be GameComplete.
        boss.SendMessage("Banish");
        EngineLoop.Run(1);
        Assert.Equal("GameComplete", SceneManager.GetActiveScene().name);
    }
}
