/*
 * Moves and animates the player, reading input in Update and applying it in FixedUpdate. Start
 * copies hp, speed and reach from the tagged GlobalVars object, with runSpeed at twice the speed.
 * OnDestroy writes hp back unless the player died or the game is paused. Once hp reaches 0 or
 * below, Update marks the player dead and OnDeath shows the death splash with time stopped; other
 * scripts read hp, reach and isDead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed;
    public float runSpeed;
    public float reach;
    public int hp;
    Animator anim;
    SpriteRenderer sr;
    Rigidbody2D rb;
    AudioSource LevelMusic;
    public Vector2 startCoords;

    public GameObject PauseMenuUI;
    public GameObject DeathSplash;
    
    Vector2 movement;
    GlobalVars globalVars;
    bool dead;
    // Start is called before the first frame update
    void Start()
    {
        dead = false;
        // Resetting here undoes the zero that OnDeath leaves when the scene is reloaded.
        Time.timeScale = 1f;
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        LevelMusic = GetComponent<AudioSource>();
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        hp = globalVars.playerHP;
        moveSpeed = globalVars.playerSpeed;
        runSpeed = globalVars.playerSpeed * 2;
        reach = globalVars.playerReach;
        gameObject.transform.position = startCoords;
    }

    void OnDestroy() {
        if(dead || globalVars.paused) return;
        globalVars.playerHP = hp;
    }

    public bool isDead() {
        if(dead) return true;
        return false;
    }

    // Update is called once per frame
    void Update()
    {   
        
        if(globalVars.bossDeadLol) return;

        anim.SetBool("Running", false);
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");
        // Any non-zero axis sets Running, but facing changes only on horizontal input, so moving
        // straight up or down keeps the last facing.
        if(movement.x > 0 || movement.x < 0 || movement.y > 0  || movement.y < 0) {
            anim.SetBool("Running", true);
            if(movement.x < 0) {
                sr.flipX = true;
            }
            if(movement.x > 0) {
                sr.flipX = false;
            }
        }   
        // This check repeats every frame while hp stays at 0 or below, because Update keeps
        // running after timeScale is 0.
        if(hp <= 0) { 
            dead = true;
            OnDeath();
        }
    }

    void FixedUpdate() {
        if(globalVars.bossDeadLol) return;
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
        if(Input.GetKey(KeyCode.LeftShift)) {
            rb.MovePosition(rb.position + movement * runSpeed * Time.fixedDeltaTime);
        }
        // Function keys load scenes by name, F7 loading GameComplete; paused is not set, so
        // OnDestroy still saves hp.
        if(Input.GetKey(KeyCode.F1)) {
            SceneManager.LoadScene("Level1");
        }
        if(Input.GetKey(KeyCode.F2)) {
            SceneManager.LoadScene("Level2");
        }
        if(Input.GetKey(KeyCode.F3)) {
            SceneManager.LoadScene("Level3");
        }
        if(Input.GetKey(KeyCode.F4)) {
            SceneManager.LoadScene("Level4");
        }
        if(Input.GetKey(KeyCode.F5)) {
            SceneManager.LoadScene("Level5");
        }
        if(Input.GetKey(KeyCode.F6)) {
            SceneManager.LoadScene("Level6");
        }
        if(Input.GetKey(KeyCode.F7)) {
            SceneManager.LoadScene("GameComplete");
        }
        if(Input.GetKey(KeyCode.Tab)) {
            hp = int.MaxValue;
        }
        if(Input.GetKey(KeyCode.LeftControl)) {
            hp = 300;
        }
        if(Input.GetKey(KeyCode.C)) {
            hp = 300;
        }
    }

    /// <summary>
    /// Grays the sprite; EndFlicker restores white after 0.05 s of scaled time.
    /// </summary>
    public void DamageFlicker() {
        sr.color = Color.gray;
        StartCoroutine(EndFlicker());
        
    }
    IEnumerator EndFlicker() {
        yield return new WaitForSeconds(.05f);
        sr.color = Color.white;
    }

    /// <summary>
    /// With timeScale 0, FixedUpdate stops being called, so movement and pickup distances freeze
    /// while Update continues.
    /// </summary>
    public void OnDeath() {
        DeathSplash.SetActive(true);
        Time.timeScale = 0f;
    }



}
