// The engine's part of the start: builds the objects that the game's scenes would hold, the way the
// scripts in src/ look them up, whenever SceneManager makes a scene active. Every level has the same
// layout; the menu scenes hold the title screen.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// The imp's chase mask below is built from PlayerLayer, so a change here also changes what
    /// that mask selects.
    /// </summary>
    public const int PlayerLayer = 3;
    public const int EnemyLayer = 7;

    /// <summary>The first scene: the kept GlobalVars and the main menu.</summary>
    public static GlobalVars StartGame()
    {
        // Reset has to come first: it also empties SceneManager's sceneLoaded, so Build hooked
        // before it would be lost, and it clears the objects, so GlobalVars made earlier would
        // vanish.
        EngineLoop.Reset();
        SceneManager.sceneLoaded += Build;
        // The MainMenu load, at the end of the next frame, removes every object that
        // DontDestroyOnLoad has not marked as kept.
        var globalVars = new GameObject("GlobalVars") { tag = "GlobalVars" }.AddComponent<GlobalVars>();
        globalVars.playerHP = 100;
        globalVars.playerSpeed = 5;
        globalVars.playerReach = 1.5f;
        globalVars.pistolAmmo = 34;
        globalVars.shotgunAmmo = 6;
        globalVars.rifleAmmo = 4;
        globalVars.currentGun = 1;
        // A load only takes effect at the end of a frame, so Run(1) is what makes Build run and
        // the title screen exist before StartGame returns.
        SceneManager.LoadScene("MainMenu");
        EngineLoop.Run(1);
        return globalVars;
    }

    static void Build(Scene scene)
    {
        // Any name not starting with Level, MainMenu and GameComplete included, gets only the
        // title screen.
        if (!scene.name.StartsWith("Level"))
        {
            var title = new GameObject("TitleScreen").AddComponent<TitleScreen>();
            title.LevelOne = "Level1";
            title.NextLevel = "Level2";
            return;
        }
        // It starts inactive, so FindObjectOfType skips it and Program.Click falls through to the
        // other menus until something activates it.
        var deathPanel = new GameObject("DeathSplash", typeof(DeathSplash));
        deathPanel.SetActive(false);
        var player = new GameObject("Player", typeof(PlayerController), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer),
            typeof(Animator), typeof(AudioSource), typeof(Camera), typeof(Checkpoint)) { tag = "Player", layer = PlayerLayer };
        player.GetComponent<PlayerController>().DeathSplash = deathPanel;

        // Kept out of the scene, so the prefab itself gets no calls or contacts; Instantiate
        // copies public and [SerializeField] fields, so the hitEffect set below reaches every
        // copy.
        var bullet = EngineLoop.Prefab("Bullet", typeof(Bullet), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        bullet.tag = "Bullet";
        // Half size 0.1: a copy touches a 1x1 box only while their centres are under 0.6 apart on
        // both axes.
        bullet.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        bullet.GetComponent<Bullet>().hitEffect = EngineLoop.Prefab("HitEffect");
        var gunObject = new GameObject("Gun", typeof(GunHandler), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator),
            typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)) { tag = "GunHandler" };
        var gun = gunObject.GetComponent<GunHandler>();
        gun.player = player;
        // The camera sits on the player, so ScreenToWorldPoint centres the 800x600 screen on the
        // player: mouse (400,300) maps to the player's own x and y.
        gun.cam = player.GetComponent<Camera>();
        gun.firepoint = gunObject.transform;
        gun.bulletPrefab = bullet;

        new GameObject("HealthCounter", typeof(TextMeshProUGUI), typeof(HealthCounter));
        new GameObject("AmmoCounter", typeof(TextMeshProUGUI), typeof(AmmoCounter));
        var pausePanel = new GameObject("PauseMenuUI");
        pausePanel.SetActive(false);
        var pauseMenu = new GameObject("PauseMenu", typeof(PauseMenu), typeof(AudioSource)).GetComponent<PauseMenu>();
        pauseMenu.PauseMenuUI = pausePanel;
        pauseMenu.LevelMusic = pauseMenu.GetComponent<AudioSource>();
        pauseMenu.LevelMusic.Play();

        var imp = new GameObject("Imp", typeof(Enemy), typeof(Patrol_Line), typeof(Imp_ChasePlayerOnLOS), typeof(BoxCollider2D),
            typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(AudioSource)) { tag = "Enemy", layer = EnemyLayer };
        imp.transform.position = new Vector3(6, 2);
        var enemy = imp.GetComponent<Enemy>();
        enemy.hp = 30;
        enemy.melee_damage = 10;
        enemy.melee_hitrate = 1;
        var patrol = imp.GetComponent<Patrol_Line>();
        patrol.pointA = new Vector2(6, 2);
        patrol.pointB = new Vector2(6, -2);
        patrol.speed = 1;
        var chase = imp.GetComponent<Imp_ChasePlayerOnLOS>();
        chase.range = 4;
        chase.speed = 2;
        // << binds tighter than |, so this is 8 | 1 = 9: the player's layer and layer 0, where
        // objects built without a layer, such as the gun and the exit, sit.
        chase.layerMask = 1 << PlayerLayer | 1;

        // The name must be Level followed by a whole number: Level3 gives 3, while a name like
        // LevelX makes int.Parse throw.
        int level = int.Parse(scene.name.Substring("Level".Length));
        var exit = new GameObject("Exit", typeof(BoxCollider2D), typeof(Level2));
        exit.transform.position = new Vector3(12, 0);
        // The box spans x 11.5 to 12.5 and y -5 to 5 around (12,0).
        exit.GetComponent<BoxCollider2D>().size = new Vector2(1, 10);
        // Level1 to Level5 lead to the next number, e.g. Level2 to Level3; Level6 and any higher
        // number lead to GameComplete.
        exit.GetComponent<Level2>().NextLevel = level < 6 ? "Level" + (level + 1) : "GameComplete";
    }
}
