/*
 * Handles the death screen buttons. Both reset GlobalVars to its captured start values, hide this
 * screen, set time scale to 1 and load a scene: the active one again, or MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathSplash : MonoBehaviour
{
    private GlobalVars globalVars;
    public void Start()
    {
        Time.timeScale = 1f;
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
    }
    public void RestartLevel()
    {
        // Without this reset, the reloaded scene would start with the depleted hp and ammo still
        // held by the persistent GlobalVars.
        globalVars.Defaults();
        gameObject.SetActive(false);
        Scene scene = SceneManager.GetActiveScene();
        Time.timeScale = 1f;
        SceneManager.LoadScene(scene.name);
    }

    public void GoToMainMenu()
    {
        globalVars.Defaults();
        gameObject.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
