/*
 * Menu button handlers, each loading a scene asynchronously by name from the LevelOne or NextLevel
 * fields or fixed names, or quitting the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    public string LevelOne;
    public string NextLevel;

    public void NewGame()
    {
        SceneManager.LoadSceneAsync(LevelOne);
    }

    public void LevelTwo()
    {
        SceneManager.LoadSceneAsync(NextLevel);
    }

    public void ExitGame()
    {
        Application.Quit();
        //this makes the game close completely
    }

    public void BackToMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void Instructions()
    {
        SceneManager.LoadSceneAsync("Game Instructions");
    }
}
