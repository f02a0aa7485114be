/*
 * Covers the menus and text input: title-screen buttons switching scenes, the Escape pause menu
 * and the O overlay with their restart and main-menu exits, the TextMeshPro digit and phone-number
 * validators, and the dropdown sample. The pause and overlay tests expect a restart with R to put
 * playerHP back to 100, and leaving to the main menu to reset pistolAmmo to 34.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MainMenu()
    {
        Scenes.StartGame();
        // Looks the TitleScreen up again for each click, presses the button and expects that scene
        // after one frame.
        void Click(System.Action<TitleScreen> button, string scene)
        {
            button(Object.FindObjectOfType<TitleScreen>());
            EngineLoop.Run(1);
            Assert.Equal(scene, Scene);
        }
        Click(title => title.Instructions(), "Game Instructions");
        Click(title => title.BackToMenu(), "MainMenu");
        Click(title => title.LevelTwo(), "Level2");
        // Starts over on the title screen; ExitGame only sets Application.quitRequested, and
        // NewGame still loads Level1 afterwards.
        Scenes.StartGame();
        Object.FindObjectOfType<TitleScreen>().ExitGame();
        Assert.True(Application.quitRequested);
        Click(title => title.NewGame(), "Level1");
    }

    [Fact]
    public void PauseMenu()
    {
        GlobalVars globalVars = Play.Level1();
        var pauseMenu = Object.FindObjectOfType<PauseMenu>();
        void AssertPaused(bool paused)
        {
            // Paused means the menu shown, time scale 0, music stopped and globalVars.paused set;
            // unpaused is the opposite of each.
            Assert.Equal((paused, paused ? 0f : 1f, !paused, paused),
                (pauseMenu.PauseMenuUI.activeSelf, Time.timeScale, pauseMenu.LevelMusic.isPlaying, globalVars.paused));
        }
        Play.Hold(1, "Escape");
        AssertPaused(true);
        Play.Hold(1, "Escape");
        AssertPaused(false);
        Play.Hold(1, "Escape");
        // Continue is expected to undo an Escape pause just as a second Escape does.
        pauseMenu.Continue();
        AssertPaused(false);

        Object.FindObjectOfType<PlayerController>().hp = 50;
        // R restarts Level1 with playerHP back at 100, although hp was 50, and the old PauseMenu
        // object is gone.
        Play.Hold(1, "R");
        Assert.Equal(("Level1", 100), (Scene, globalVars.playerHP));
        Assert.False(EngineLoop.Holds(pauseMenu.gameObject));
        globalVars.pistolAmmo = 2;
        EngineLoop.Run(1);
        Play.Hold(1, "Escape");
        Object.FindObjectOfType<PauseMenu>().GoToMainMenu();
        EngineLoop.Run(1);
        // GoToMainMenu from the pause menu loads MainMenu and resets pistolAmmo from 2 to 34.
        Assert.Equal(("MainMenu", 34), (Scene, globalVars.pistolAmmo));
    }

    [Fact]
    public void Overlay()
    {
        GlobalVars globalVars = Play.Level1();
        OverlaySwitch AddOverlaySwitch()
        {
            // Deactivates the level's PauseMenu, adds an OverlaySwitch with a hidden overlay, and
            // runs one frame so that it starts.
            Object.FindObjectOfType<PauseMenu>().gameObject.SetActive(false);
            var overlaySwitch = new GameObject("OverlaySwitch", typeof(OverlaySwitch), typeof(AudioSource)).GetComponent<OverlaySwitch>();
            overlaySwitch.Overlay = new GameObject("Overlay");
            overlaySwitch.Overlay.SetActive(false);
            EngineLoop.Run(1);
            return overlaySwitch;
        }
        OverlaySwitch overlaySwitch = AddOverlaySwitch();
        GameObject overlay = overlaySwitch.Overlay;
        Play.Hold(1, "O");
        // O shows the overlay without stopping time (scale stays 1); a second O hides it, and
        // Continue hides it while its AudioSource plays.
        Assert.Equal((true, 1f), (overlay.activeSelf, Time.timeScale));
        Play.Hold(1, "O");
        Assert.False(overlay.activeSelf);
        Play.Hold(1, "O");
        overlaySwitch.Continue();
        Assert.Equal((false, true), (overlay.activeSelf, overlaySwitch.GetComponent<AudioSource>().isPlaying));

        Object.FindObjectOfType<PlayerController>().hp = 50;
        Play.Hold(1, "R");
        Assert.Equal(("Level1", 100), (Scene, globalVars.playerHP));
        Assert.False(EngineLoop.Holds(overlaySwitch.gameObject));
        globalVars.pistolAmmo = 2;
        AddOverlaySwitch().GoToMainMenu();
        EngineLoop.Run(1);
        Assert.Equal(("MainMenu", 34), (Scene, globalVars.pistolAmmo));
    }

    [Fact]
    public void InputValidators()
    {
        string text = "";
        int pos = 0;
        var digits = new TMP_DigitValidator();
        // Each digit is returned and appended, with pos following the text; 'a' gives '\0' and
        // changes neither.
        Assert.Equal(('4', '\0', '2'), (digits.Validate(ref text, ref pos, '4'), digits.Validate(ref text, ref pos, 'a'), digits.Validate(ref text, ref pos, '2')));
        Assert.Equal(("42", 2), (text, pos));

        text = "";
        var phone = new TMP_PhoneNumberValidator();
        foreach (char ch in "1234567890") phone.Validate(ref text, ref pos, ch);
        // Ten bare digits come out as (123) 456-7890, 14 characters, so the validator adds the
        // brackets, space and dash itself.
        Assert.Equal(("(123) 456-7890", 14), (text, pos));
    }

    [Fact]
    public void PhoneValidatorRefusesNonDigitsAndStopsAt14()
    {
        string text = "(12", full = "(123) 456-7890";
        int pos = 3;
        var phone = new TMP_PhoneNumberValidator();
        // '-' is refused even where a dash belongs, and a full 14-character number takes no
        // further digits.
        Assert.Equal('\0', phone.Validate(ref text, ref pos, '-'));
        Assert.Equal("(12", text);
        phone.Validate(ref full, ref pos, '5');
        Assert.Equal("(123) 456-7890", full);
    }

    [Fact]
    public void DropdownSample()
    {
        EngineLoop.Reset();
        var sampleObject = new GameObject("DropdownSample", typeof(DropdownSample), typeof(TextMeshProUGUI), typeof(TMP_Dropdown), typeof(TMP_Dropdown));
        var sample = sampleObject.GetComponent<DropdownSample>();
        TMP_Dropdown[] dropdowns = sampleObject.GetComponents<TMP_Dropdown>();
        var text = sampleObject.GetComponent<TextMeshProUGUI>();
        // The three fields are private, so reflection fills them; the two dropdowns are told apart
        // only by their order on the object.
        foreach ((string field, object value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", dropdowns[0]), ("dropdownWithPlaceholder", dropdowns[1]) })
            typeof(DropdownSample).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sample, value);

        (dropdowns[0].value, dropdowns[1].value) = (2, 0);
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", text.text);
        // The placeholder dropdown at -1 is expected to give the error text instead of the values.
        dropdowns[1].value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
