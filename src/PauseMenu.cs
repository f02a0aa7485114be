using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape pauses: timeScale goes to 0, and globalVars.paused blocks shooting and stops OnDestroy
/// from saving HP and ammo.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    private GlobalVars globalVars;
    public GameObject PauseMenuUI;

    public AudioSource LevelMusic;

    // Start is called before the first frame update
    void Start()
    {
        globalVars = GameObject.FindGameObjectWithTag("GlobalVars").GetComponent<GlobalVars>();
        globalVars.paused = false;
        // Static flag; it would otherwise keep its value across scene loads.
        GameIsPaused = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(GameIsPaused) {
                Resume();
            } else {
                Pause();
            }
        }
        // R restarts even when not paused.
        if(Input.GetKeyDown(KeyCode.R)) {
            RestartLevel();
        }

        void Resume() {
            PauseMenuUI.SetActive(false);
            Time.timeScale = 1f;
            GameIsPaused = false;

            globalVars.paused = false;
            LevelMusic.Play();
        }

    }

    public void Continue() {
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        globalVars.paused = false;
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void RestartLevel() {
        // timeScale persists across scene loads, so it is set back to 1 before reloading. paused
        // keeps the level's OnDestroy handlers from saving HP and ammo, so the reload starts with
        // the values from level start.
        globalVars.paused = true;
        gameObject.SetActive(false);
        Scene scene = SceneManager.GetActiveScene();
        Time.timeScale = 1f;
        SceneManager.LoadScene(scene.name);
    }

    public void GoToMainMenu() {
        // Resets carried-over state so the next new game starts fresh.
        globalVars.Defaults();
        gameObject.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    void Pause() {
        PauseMenuUI.SetActive(true);
        // Stops FixedUpdate and scaled-time waits. Update still runs, so Escape can resume.
        Time.timeScale = 0f;
        GameIsPaused = true;

        globalVars.paused = true;
        LevelMusic.Pause();
    }
}
