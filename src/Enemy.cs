/*
 * Holds an enemy's health, damage flags and melee contact damage. Collision enter and exit track
 * whether it is touching the player. While it touches, Update takes melee_damage from the player
 * and blocks further hits for melee_hitrate seconds through canHit and HitDelay. Bullet and
 * BossScene write hp, invincible, canHit and interruptPatrol from outside. The patrol and chase
 * scripts read interruptPatrol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private GlobalVars globalVars;
    private AudioSource[] audioSources;
    public int hp;
    public bool interruptPatrol;
    public int melee_damage;
    public float melee_hitrate;
    private bool touchingPlayer;
    public bool canHit;
    public bool invincible;

    private GameObject player;
    private SpriteRenderer sr;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // This is a global physics setting: objects on layer 7 stop colliding with each other, and
        // every enemy's Start reapplies it.
        Physics2D.IgnoreLayerCollision(7, 7);
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        player = GameObject.FindGameObjectWithTag("Player");
        canHit = true;

        //0 is hurt
        //1 is death
        audioSources = GetComponents<AudioSource>();
    }

    void Update()
    {
        // For example, melee_damage 10 with melee_hitrate 1 costs the player 10 hp per second of
        // contact, with the first hit on the frame contact begins.
        if (touchingPlayer == true)
        {
            if(canHit == false)
            {
                return;
            }

            player.GetComponent<PlayerController>().hp -= melee_damage;
            player.GetComponent<PlayerController>().DamageFlicker();
            canHit = false;
            StartCoroutine(HitDelay());
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == player)
        {
            touchingPlayer = true;
            
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject == player)
        {
            touchingPlayer = false;
        }
    }

    IEnumerator HitDelay()
    {
        yield return new WaitForSeconds(melee_hitrate);

        canHit = true;
    }

    public void DamageFlicker()
    {
        sr.color = Color.red;
        StartCoroutine(EndFlicker());
        AudioSource.PlayClipAtPoint(audioSources[0].clip, transform.position);
    }

    public void Die()
    {
        // The boss is exempt by name, so its death runs through BossScene.DoDie instead of being
        // destroyed here.
        if (gameObject.name == "Lord Midnight")
        {
            return;
        }
        AudioSource.PlayClipAtPoint(audioSources[1].clip, transform.position);
        Destroy(gameObject);
    }

    IEnumerator EndFlicker()
    {
        // The red tint lasts 0.05 s; a second hit inside that window starts another restore
        // coroutine.
        yield return new WaitForSeconds(0.05f);
        sr.color = Color.white;
    }
}
