using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// O only shows or hides the overlay. It leaves timeScale and globalVars.paused alone, so the game
/// keeps running underneath.
/// </summary>
public class OverlaySwitch : MonoBehaviour
{
    
    public static bool GameIsPaused = false;
    private GlobalVars globalVars;
    
    public GameObject Overlay;

    // Start is called before the first frame update
    void Start()
    {
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        // GameIsPaused is static and survives scene loads, so both flags are reset on each scene
        // start.
        globalVars.paused = false;
        GameIsPaused = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.O)) {
            if(GameIsPaused) {
                Resume();
            } else {
                Pause();
            }
        }
        // R restarts the level at any time, paused or not.
        if(Input.GetKeyDown(KeyCode.R)) {
            RestartLevel();
        }

        void Resume() {
            Overlay.SetActive(false);
            GameIsPaused = false;
        }
        void Pause() {
            Overlay.SetActive(true);
            GameIsPaused = true;
        }

    }

    /// <summary>
    /// Unlike Resume, this also restores timeScale, clears globalVars.paused and plays this
    /// object's AudioSource.
    /// </summary>
    public void Continue() {
        Overlay.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        globalVars.paused = false;
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void RestartLevel() {
        // paused keeps the level's OnDestroy handlers from saving HP and ammo over the values from
        // level start.
        globalVars.paused = true;
        gameObject.SetActive(false);
        Scene scene = SceneManager.GetActiveScene();
        Time.timeScale = 1f;
        SceneManager.LoadScene(scene.name);
    }

    public void GoToMainMenu() {
        // Resets carried-over state so the next new game starts fresh; paused keeps the level's
        // OnDestroy handlers from saving HP and ammo over the defaults.
        globalVars.Defaults();
        globalVars.paused = true;
        gameObject.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
