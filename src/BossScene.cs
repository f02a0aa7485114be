/*
 * Runs the boss fight as a small state machine polled in Update. Once the BossTrigger reports the
 * player, it zooms the player's camera out, activates the boss and starts stage 1 three seconds
 * later. Seven minion deaths, counted into minionsKilled by TheBossCaresAboutMe.OnDestroy, move
 * stage 1 to 2 and stage 2 to 3. Stage 3 breaks the shield and makes the boss vulnerable. When the
 * boss's hp reaches 0, DoDie plays the death sequence. When LordMidnightMoveset reports banished,
 * the GameComplete scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Unity.Mathematics.math;
using Unity.Mathematics;

public class BossScene : MonoBehaviour
{
    private GlobalVars globalVars;
    private GameObject player;
    public GameObject LordMidnight;
    private GameObject BossTrigger;
    /// <summary>
    /// Latches the trigger so the intro runs once, even though BossTrigger.triggered stays true on
    /// every later frame.
    /// </summary>
    public bool hasBeenTriggered;
    public int stage;
    public int minionsKilled;
    public GameObject bossDeathCam;
    private void Start()
    {
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        BossTrigger = GameObject.FindGameObjectWithTag("BossTrigger");
        player = GameObject.FindGameObjectWithTag("Player");
        stage = 0;
    }

    // Update is called once per frame
    void Update()
    {
        


        if (BossTrigger.GetComponent<BossTrigger>().triggered == true && hasBeenTriggered == false)
        {
            BossSceneCurtainDrops();
            LordMidnight.SetActive(true);
            hasBeenTriggered = true;
            // Stage 1 starts after the 3 s delay, so stage stays 0 until then and neither kill
            // check below can fire.
            StartCoroutine(WaitForStage1(3f));
            
        }
        //STAGING
        if (stage == 1 && minionsKilled == 7)
        {
            // Stage2 resets minionsKilled, so stage 2 needs seven fresh kills before Stage3.
            Stage2();
        }
        if (stage == 2 && minionsKilled == 7)
        {
            Stage3();
        }

        // DoDie sets hp back to 336, so this check fires on only one frame per drop to zero.
        if (LordMidnight.GetComponent<Enemy>().hp <= 0)
        {
            DoDie();
        }
        // banished is set by LordMidnightMoveset.Banish, and the end scene loads on the first
        // frame it is true.
        if (LordMidnight.GetComponent<LordMidnightMoveset>().banished)
        {
            //death scene
            SceneManager.LoadScene("GameComplete");
        }
    }

    private void BossSceneCurtainDrops()
    {
        // Each pass grows the size by 0.3; ZoomEnum runs the next pass 0.25 s later.
        if (player.GetComponentInChildren<Camera>().orthographicSize < 10)
        {
            // For example, a camera at size 5 takes 17 passes (5 + 17 × 0.3 = 10.1) and about 4 s,
            // and ends just past 10.
            player.GetComponentInChildren<Camera>().orthographicSize = player.GetComponentInChildren<Camera>().orthographicSize + 0.3f;
            StartCoroutine(ZoomEnum());


        }
    }

    /// <summary>
    /// Moves the boss to (12, 128), lets it shoot and plays its third AudioSource clip. It then
    /// moves the S1Mins group onto the boss's new position. The boss needs at least three
    /// AudioSources for index 2.
    /// </summary>
    private void Stage1()
    {
        stage = 1;
        LordMidnight.GetComponent<LordMidnightMoveset>().TeleportTo(12f, 128f);
        LordMidnight.GetComponent<LordMidnightMoveset>().canShoot = true;
        AudioSource.PlayClipAtPoint(LordMidnight.GetComponents<AudioSource>()[2].clip, LordMidnight.transform.position);
        GameObject.FindGameObjectWithTag("S1Mins").transform.position = LordMidnight.transform.position;
    }

    private void Stage2()
    {
        stage = 2;
        minionsKilled = 0;
        LordMidnight.GetComponent<LordMidnightMoveset>().TeleportTo(48f, 128f);
        AudioSource.PlayClipAtPoint(LordMidnight.GetComponents<AudioSource>()[2].clip, LordMidnight.transform.position);
        GameObject.FindGameObjectWithTag("S2Mins").transform.position = LordMidnight.transform.position;
        // Doubling as a difficulty step, this value scales the force LordMidnightMoveset.Shoot
        // puts on each projectile.
        LordMidnight.GetComponent<LordMidnightMoveset>().waveForce = 250;

    }

    private void Stage3()
    {
        stage = 3;
        minionsKilled = 0;
        // Clearing interruptPatrol and invincible lets bullets damage the boss, because Bullet
        // skips invincible enemies. A fireRate of 1.17 gives one shot about every 0.85 s (1 /
        // 1.17).
        GameObject.FindGameObjectWithTag("BossShield").GetComponent<Animator>().SetTrigger("break");
        LordMidnight.GetComponent<Enemy>().interruptPatrol = false;
        LordMidnight.GetComponent<Enemy>().invincible = false;
        LordMidnight.GetComponent<LordMidnightMoveset>().fireRate = 1.17f;
        LordMidnight.GetComponent<LordMidnightMoveset>().range = 50f;

        
    }

    /// <summary>
    /// Freezes the boss and hands the view to a death camera. Shooting stops, live bullets are
    /// removed, and contact damage is blocked. Invincible plus hp 336 keep Bullet and Update from
    /// reacting again. Removing the collider ends all contact. AudioSource index 1 supplies the
    /// death sound. The main camera and UI are deactivated, so later tag lookups will not find
    /// them. globalVars.bossDeadLol records the kill across scenes.
    /// </summary>
    private void DoDie()
    {
        LordMidnight.GetComponent<LordMidnightMoveset>().canShoot = false;
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("Bullet"))
        {
            Destroy(bullet);
        }
        LordMidnight.GetComponent<Enemy>().canHit = false;
        LordMidnight.GetComponent<Enemy>().interruptPatrol = true;
        LordMidnight.GetComponent<Enemy>().invincible = true;
        LordMidnight.GetComponent<Enemy>().hp = 336;
        Destroy(LordMidnight.GetComponent<BoxCollider2D>());
        AudioSource.PlayClipAtPoint(LordMidnight.GetComponents<AudioSource>()[1].clip, LordMidnight.transform.position);

        LordMidnight.GetComponent<Animator>().SetTrigger("dying");

        GameObject.FindGameObjectWithTag("MainCamera").SetActive(false);

        // The new camera sits on the boss's x and y with z set to -10.
        Instantiate(bossDeathCam, new Vector3(LordMidnight.transform.position.x, LordMidnight.transform.position.y, -10), quaternion.identity);
        GameObject.FindGameObjectWithTag("UI").SetActive(false);
        globalVars.bossDeadLol = true;
        
    }

    /// <summary>
    /// Together with BossSceneCurtainDrops, this forms a loop spaced by 0.25 s. It ends when the
    /// size check in BossSceneCurtainDrops fails.
    /// </summary>
    IEnumerator ZoomEnum()
    {
        yield return new WaitForSeconds(0.25f);

        BossSceneCurtainDrops();
    }

    IEnumerator WaitForStage1(float delay)
    {
        yield return new WaitForSeconds(delay);

        Stage1();
    }
}
