// The start: does the engine's part (Scenes builds each scene's objects) and plays the game from
// typed input, one line at a time, printing the scene's name and the HUD after each:
//   N [key or button ...] [Axis=value ...]   runs N frames with those held, e.g. "25 Horizontal=1 LeftShift"
//   mouse X Y                                puts the mouse on that pixel of the 800x600 screen
//   click Method                             presses that button of the menu on screen
// A line starting with # is a comment. It ends at the end of input or when the game quits.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.StartGame();
        Print();
        string line;
        while (!Application.quitRequested && (line = System.Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (words[0] == "mouse")
            {
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            }
            else if (words[0] == "click")
            {
                Click(words[1]);
                EngineLoop.Run(1);
            }
            else
            {
                foreach (string held in words[1..])
                {
                    string[] axis = held.Split('=');
                    if (axis.Length == 2) Input.SetAxis(axis[0], float.Parse(axis[1]));
                    else Input.Hold(held);
                }
                EngineLoop.Run(int.Parse(words[0]));
                Input.ReleaseAll();
            }
            Print();
        }
    }

    /// <summary>The menu on screen: the death panel, else the pause menu while paused, else the title screen.</summary>
    static void Click(string button)
    {
        MonoBehaviour menu = Object.FindObjectOfType<DeathSplash>();
        if (menu == null && PauseMenu.GameIsPaused) menu = Object.FindObjectOfType<PauseMenu>();
        if (menu == null) menu = Object.FindObjectOfType<TitleScreen>();
        var method = menu?.GetType().GetMethod(button);
        if (method == null) System.Console.WriteLine("no button " + button + " on screen");
        else method.Invoke(menu, null);
    }

    static void Print()
    {
        string line = "[" + SceneManager.GetActiveScene().name + "]";
        foreach (MonoBehaviour hud in new MonoBehaviour[] { Object.FindObjectOfType<HealthCounter>(), Object.FindObjectOfType<AmmoCounter>() })
        {
            string text = hud?.GetComponent<TMP_Text>().text;
            if (text != null) line += " " + text.Replace('\n', ' ');
        }
        System.Console.WriteLine(line);
    }
}
