using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it through the engine stand-in.</summary>
static class Play
{
    /// <summary>A new game on Level1, started; or only built, for the next frame to run every Start.</summary>
    public static GlobalVars Level1(bool start = true)
    {
        GlobalVars globalVars = Scenes.StartGame();
        SceneManager.LoadScene("Level1");
        EngineLoop.Run(start ? 2 : 1);
        return globalVars;
    }

    /// <summary>Holds the keys and buttons for that many frames, then lets go.</summary>
    public static void Hold(int frames, params string[] keys)
    {
        foreach (string key in keys) Input.Hold(key);
        EngineLoop.Run(frames);
        Input.ReleaseAll();
    }

    /// <summary>Puts a copy of the gun's bullet there with that damage, and runs the frame in which it meets what is there.</summary>
    public static GameObject Bullet(Vector3 at, int damage)
    {
        GameObject bullet = Object.Instantiate(Object.FindObjectOfType<GunHandler>().bulletPrefab, at, Quaternion.identity);
        bullet.GetComponent<Bullet>().damage = damage;
        EngineLoop.Run(1);
        return bullet;
    }
}
