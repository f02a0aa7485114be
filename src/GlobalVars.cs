/*
 * Keeps player stats, ammo and the current gun alive across scene loads. Start copies the
 * inspector values once into the START_ fields. Defaults copies them back, which DeathSplash calls
 * before reloading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalVars : MonoBehaviour
{
    //things that persist between levels


    public int playerHP;
    public float playerSpeed;
    public float playerReach;

    public int pistolAmmo;
    public int shotgunAmmo;
    public int rifleAmmo;

    public int currentGun;

    //defaults
    private int START_PLAYERHP;
    private float START_PLAYERSPEED;
    private float START_PLAYERREACH;

    private int START_PISTOLAMMO;
    private int START_SHOTGUNAMMO;
    private int START_RIFLEAMMO;

    private int START_CURRENTGUN;

    private bool defaultsSet = false;
    public bool paused;

    /// <summary>
    /// BossScene.DoDie sets this flag, and Defaults does not reset it or paused.
    /// </summary>
    public bool bossDeadLol;
    void Awake()
    {
        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        if (!defaultsSet)
        {
            START_PLAYERHP = playerHP;
            START_PLAYERSPEED = playerSpeed;
            START_PLAYERREACH = playerReach;

            START_PISTOLAMMO = pistolAmmo;
            START_SHOTGUNAMMO = shotgunAmmo;
            START_RIFLEAMMO = rifleAmmo;

            START_CURRENTGUN = currentGun;
            defaultsSet = true;
        }

        // The time scale is set back to 1 on startup.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// If called before Start has captured the values, every field is set to zero, since the START_
    /// fields are still at their defaults.
    /// </summary>
    public void Defaults()
    {
        playerHP = START_PLAYERHP;
        playerSpeed = START_PLAYERSPEED;
        playerReach = START_PLAYERREACH;

        pistolAmmo = START_PISTOLAMMO;
        shotgunAmmo = START_SHOTGUNAMMO;
        rifleAmmo = START_RIFLEAMMO;
        
        currentGun = START_CURRENTGUN;
    }
}
