/*
 * Plays each scene through the console start's own loader and command parser, then checks active
 * objects, label texts, time scale and saved prefs. Tests set values straight on the stub
 * components, such as kills, score, HP and ammo, then step frames and read what the scripts show.
 * Frames move only through Engine.Step, directly or through "wait", so every check follows a known
 * count of Update calls. Static state outlives each test, so the constructor resets the pieces the
 * tests depend on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the scenes as the start does: its loaders, its taps and frames, and what the scripts put
/// on the screen. One class, so the tests that share the engine's static state run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before each one. It resets only
    /// these values; Time.timeScale, Time.time, Input and the tutorial flags carry over from
    /// earlier tests.
    /// </summary>
    public GameTests()
    {
        Engine.loader = Program.Build;
        PlayerPrefs.Values.Clear();
        Boundaries_Script.outOfBoundary = false;
        Timer_csharp.seconds = 10;
    }

    /// <summary>
    /// First throws when no object has that name, and inactive objects are searched too.
    /// </summary>
    static GameObject Find(string name) => Engine.scene.First(o => o.name == name);
    static bool Active(string name) => Find(name).activeSelf;
    static string Label(string name) => Find(name).GetComponent<Text>().text;
    static T Script<T>() => Engine.scene.SelectMany(o => o.components).OfType<T>().First();
    static void Tap(string command) => Program.Run(command);

    /// <summary>
    /// Invariant formatting keeps 0.1f as "0.1", which is what Run parses under any culture.
    /// </summary>
    static void Frames(float seconds) => Tap(FormattableString.Invariant($"wait {seconds}"));

    static void Open(string scene)
    {
        Application.LoadLevel(scene);
        // One Step so that Start and the first Update have run before the checks.
        Engine.Step();
    }

    /// <summary>
    /// Level 0 loads Fighter1. PlayButton leaves the frozen start dialog, and the extra Step lets
    /// Update see the running state.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("SelectLevel", level);
        Open($"Fighter{level + 1}");
        Tap("PlayButton");
        Engine.Step();
    }

    /// <summary>
    /// Comma-joined names of the active panels in this fixed order, or "" when none are active.
    /// </summary>
    static string Panels() =>
        string.Join(",", new[] { "menuObject", "settingObject", "selectedControlsObject" }.Where(Active));

    [Fact]
    public void MainMenuShowsSavedCashAndPicksControls()
    {
        PlayerPrefs.SetInt("Score", 1200);
        // Set to 0 first to check that the menu sets it back to 1.
        Time.timeScale = 0;
        Open("Mainmenu");
        Assert.Equal("CAsh :1200", Label("lbl_earning"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Mainmeu.touchController && !Mainmeu.tiltController);
        // By these assertions, Touch = 1 selects tilt and 0 selects touch.
        PlayerPrefs.SetInt("Touch", 1);
        Open("Mainmenu");
        Assert.True(Mainmeu.tiltController && !Mainmeu.touchController);
    }

    [Fact]
    public void SettingsSwitchPanelsAndSaveTheControls()
    {
        Open("Mainmenu");
        Tap("Setting");
        Assert.Equal("settingObject", Panels());
        Tap("Controls");
        Assert.Equal("selectedControlsObject", Panels());
        Tap("Back");
        Assert.Equal("menuObject", Panels());
        Tap("Setting");
        Tap("Tilt");
        Assert.Equal("menuObject", Panels());
        Assert.Equal(1, PlayerPrefs.GetInt("Touch"));
        Tap("Setting");
        Tap("Touch");
        Assert.Equal("menuObject", Panels());
        Assert.Equal(0, PlayerPrefs.GetInt("Touch"));
        Assert.True(Mainmeu.touchController && !Mainmeu.tiltController);
    }

    [Fact]
    public void ResetControlsPutsBothSlidersBackToTwo()
    {
        Open("Mainmenu");
        Find("resetTiltSlider").GetComponent<Slider>().value = 5;
        Find("resetTouchSlider").GetComponent<Slider>().value = 0.5f;
        Tap("ResetControls");
        Assert.Equal(2, Find("resetTiltSlider").GetComponent<Slider>().value);
        Assert.Equal(2, Find("resetTouchSlider").GetComponent<Slider>().value);
        // Values holds boxed objects, so 2f must match a boxed float; an int 2 would not be equal.
        Assert.Equal(2f, PlayerPrefs.Values["tiltValue"]);
        Assert.Equal(2f, PlayerPrefs.Values["touchValue"]);
    }

    [Fact]
    public void StorePagesOpenAndPlayLeadsToLevelSelection()
    {
        Open("Mainmenu");
        // Console output is swapped to catch OpenURL's printed lines, and restored in finally so
        // later output goes back to the console.
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            Tap("MoreGames");
            Tap("ShareGames");
        }
        finally { Console.SetOut(console); }
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=ExampleDeveloper&hl=en", printed.ToString());
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en", printed.ToString());
        Tap("Play");
        Assert.Equal("Plane_Selector", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectionUnlocksAndLoadsMissions()
    {
        // Only Level{level} is set each time, so exactly one button unlocks, at index level - 2;
        // for example, Level5 unlocks index 3.
        for (int level = 2; level <= 8; level++)
        {
            PlayerPrefs.Values.Clear();
            PlayerPrefs.SetInt($"Level{level}", 1);
            Open("Plane_Selector");
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(i == level - 2, Active($"UnLockedButton[{i}]"));
                Assert.Equal(i != level - 2, Active($"LockedButton[{i}]"));
            }
        }
        // Level_Selection{n} should store SelectLevel n - 1 and load Fighter{n}.
        for (int level = 1; level <= 8; level++)
        {
            Open("Plane_Selector");
            Tap($"Level_Selection{level}");
            Assert.Equal(level - 1, PlayerPrefs.GetInt("SelectLevel"));
            Assert.Equal($"Fighter{level}", Application.loadedLevelName);
        }
        Open("Plane_Selector");
        Tap("Back");
        Assert.Equal("Mainmenu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("startappsad"));
    }

    [Fact]
    public void MissionStartsFrozenBehindItsDialogUntilPlay()
    {
        for (int level = 0; level < 8; level++)
        {
            PlayerPrefs.SetInt("SelectLevel", level);
            Open($"Fighter{level + 1}");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Active("btn_dialog"));
            // While the dialog is up, a pause tap does not show Paused, even after 0.1 s (5
            // frames).
            Tap("PausedButton");
            Frames(0.1f);
            Assert.False(Active("Paused"));
            Assert.Equal(0, Time.timeScale);
            Tap("PlayButton");
            Assert.False(Active("btn_dialog"));
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void HudShowsThePlayState()
    {
        Play(0);
        var game = Script<GameManager>();
        var weapon = Script<WeaponController>();
        game.Killed = 2;
        game.Score = 150;
        Script<DamageManager>().HP = 80;
        weapon.CurrentWeapon = 1;
        weapon.WeaponLists[1].Ammo = 7;
        // Destroying one of the two bases leaves 1, shown as "BAse :1".
        Tap("destroy Base1");
        Engine.Step();
        Assert.Equal("enemies : 2", Label("lbl_kills"));
        Assert.Equal("Score :150", Label("lbl_score"));
        Assert.Equal("BAse :1", Label("lbl_base"));
        Assert.Equal("ARMOR 80", Label("lbl_playerArmor"));
        Assert.Equal("weapon_Icons[1]", Find("image_weapon").GetComponent<Image>().sprite.name);
        // The ammo label is checked only after a second frame.
        Engine.Step();
        Assert.Equal("7", Label("lbl_noOfBullets"));
        weapon.WeaponLists[1].Ammo = 0;
        // With 0.25 of the reload still to run, the label reads 75%, that is (1 - 0.25) * 100.
        weapon.WeaponLists[1].ReloadingProcess = 0.25f;
        Frames(0.1f);
        Assert.Equal("Reloading75%", Label("lbl_noOfBullets"));
        Assert.False(Active("lbl_outofBoundary"));
        Boundaries_Script.outOfBoundary = true;
        Engine.Step();
        Assert.True(Active("lbl_outofBoundary"));
    }

    [Fact]
    public void PauseShowsTheSelectedPlaneAndFreezesTime()
    {
        // The prefs value is 1-based: 3 shows planes[2].
        PlayerPrefs.SetInt("Plane_Selected", 3);
        Play(0);
        Tap("PausedButton");
        Engine.Step();
        Assert.True(Active("Paused") && !Active("gamePlay") && Active("planes[2]") && !Active("planes[0]"));
        Assert.Equal(0, Time.timeScale);
        Tap("Resume");
        Engine.Step();
        Assert.True(!Active("Paused") && Active("gamePlay"));
        Assert.Equal(1, Time.timeScale);
        Tap("key Escape");
        // 0.04 s is 2 frames. Step copies pressed to down, so the tapped key is seen in the next
        // frame's Update.
        Frames(0.04f);
        Assert.True(Active("Paused"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WeaponAndCameraSwitchOnlyInPlay()
    {
        PlayerPrefs.SetInt("SelectLevel", 0);
        Open("Fighter1");
        var weapon = Script<WeaponController>();
        // The start dialog is still up, so neither tap changes anything.
        Tap("ChangeWeapon");
        Tap("ChangeCamera");
        Assert.Equal(0, weapon.CurrentWeapon);
        Assert.True(Active("Cameras[0]") && !AnimatorControllerScript.tutorailChangeCAm);
        Tap("PlayButton");
        Tap("ChangeWeapon");
        Assert.Equal(1, weapon.CurrentWeapon);
        Assert.False(AnimatorControllerScript.tutorailChangeWeapon);
        // The camera flag is set on the first camera change; the weapon flag is set only by a
        // weapon change made after it.
        Tap("ChangeCamera");
        Assert.True(Active("Cameras[1]") && !Active("Cameras[0]") && AnimatorControllerScript.tutorailChangeCAm);
        Tap("ChangeWeapon");
        Assert.Equal(0, weapon.CurrentWeapon);
        Assert.True(AnimatorControllerScript.tutorailChangeWeapon);
    }

    [Fact]
    public void LeavingTheBoundaryEndsTheGame()
    {
        // The saved 100 plus the mission's 40 should give 140 after game over.
        PlayerPrefs.SetInt("Score", 100);
        Play(1);
        Script<GameManager>().Score = 40;
        Tap("PausedButton");
        Engine.Step();
        Tap("Resume");
        Boundaries_Script.outOfBoundary = true;
        // 8 s out, one frame back in, then 9 s out is still not game over, but 2 more seconds is;
        // so the countdown from 10 starts again after returning. Two more seconds then pass before
        // the score is saved.
        Frames(8);
        Boundaries_Script.outOfBoundary = false;
        Engine.Step();
        Boundaries_Script.outOfBoundary = true;
        Frames(9);
        Assert.False(Active("gameOver"));
        Frames(2);
        Assert.True(Active("gameOver") && !Active("gamePlay"));
        Frames(2);
        Assert.Equal(140, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void MissionCompleteFollowsEachLevelsGoal()
    {
        // Per level index: the kills the goal needs and the bonus added to the score; for level 0,
        // 300 + 500 = 800.
        int[] kills = { 1, 1, 2, 3, 3, 1, 0, 3 };
        int[] bonus = { 500, 1500, 2000, 2500, 2750, 3000, 3500, 4000 };
        for (int level = 0; level < 8; level++)
        {
            PlayerPrefs.Values.Clear();
            Play(level);
            var game = Script<GameManager>();
            game.Score = 300;
            game.Killed = kills[level];
            Tap("destroy Base1");
            Frames(1);
            Assert.False(Active("missionComplete"));
            Tap("destroy Base2");
            // Levels 5 to 7 (Fighter6 to Fighter8) also need the USS_Wasp gone.
            if (level >= 5)
            {
                Frames(1);
                Assert.False(Active("missionComplete"));
                Tap("destroy USS_Wasp");
            }
            Frames(1);
            Assert.True(Active("missionComplete") && !Script<PlayerController>().Active);
            Assert.Equal(0, Time.timeScale);
            // Completion freezes time; setting it back to 1 lets Time.time move so the saved score
            // appears after one more second.
            Time.timeScale = 1;
            Frames(1);
            Assert.Equal(300 + bonus[level], PlayerPrefs.GetInt("Score"));
        }
        // Level 3 needs 3 kills, so with 2 kills both bases down are not enough.
        Play(3);
        Script<GameManager>().Killed = 2;
        Tap("destroy Base1");
        Tap("destroy Base2");
        Frames(1);
        Assert.False(Active("missionComplete"));
    }

    [Fact]
    public void NextRestartAndMainMenuLoadTheirScenes()
    {
        for (int level = 0; level < 8; level++)
        {
            PlayerPrefs.SetInt("SelectLevel", level);
            Open($"Fighter{level + 1}");
            Tap("NextButton");
            // Next from Fighter8 stays at index 7 and reloads Fighter8; each Next also unlocks
            // Level{next + 1}.
            int next = Math.Min(level + 1, 7);
            Assert.Equal(next, PlayerPrefs.GetInt("SelectLevel"));
            Assert.Equal(1, PlayerPrefs.GetInt($"Level{next + 1}"));
            Assert.Equal($"Fighter{next + 1}", Application.loadedLevelName);
        }
        Engine.Step();
        Tap("PlayButton");
        // Restart reloads Fighter8 with its start dialog shown again.
        Tap("GameRestart");
        Engine.Step();
        Assert.Equal("Fighter8", Application.loadedLevelName);
        Assert.True(Active("btn_dialog"));
        Tap("MainMenu");
        Assert.Equal("Mainmenu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("startappsad"));
    }

    [Fact]
    public void SelectedPlaneIsShownAndPlanesCarryTheirControllers()
    {
        for (int plane = 1; plane <= 3; plane++)
        {
            // Plane_Selected 1 to 3 shows only Planes[plane - 1].
            PlayerPrefs.SetInt("Plane_Selected", plane);
            Open("Fighter1");
            for (int i = 0; i < 3; i++) Assert.Equal(i == plane - 1, Active($"Planes[{i}]"));
        }
        // Build never adds these two components itself; the test checks that they arrive with
        // Plane_Player and Plane_AI.
        Assert.NotNull(Find("Player").GetComponent<PlayerManager>());
        Assert.NotNull(Find("Enemy").GetComponent<AIController>());
    }
}
