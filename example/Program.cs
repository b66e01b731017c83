// The start: does the engine's part for the scripts in src/. It builds each scene's objects as the
// scene file would, runs its frames, and takes typed taps and play events from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The loader has to be set before the first LoadLevel, because Engine.Load empties the
        // scene and then calls loader(name) to fill it; with no loader that call throws.
        Engine.loader = Build;
        Application.LoadLevel("Mainmenu");
        // One frame runs before the first print so that Start and the first Update have set labels
        // and panels; a freshly loaded scene has only had OnEnable.
        Engine.Step();
        Print();
        string line;
        // Reads until end of input, when ReadLine gives null; a blank line is skipped without
        // printing, and every other line prints the state after it runs.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Run(line.Trim());
            Print();
        }
    }

    /// <summary>Builds the objects of a scene and fills the scripts' public fields.</summary>
    public static void Build(string scene)
    {
        // A scene name that matches no branch leaves the scene empty. The order of the Make and
        // Add calls is the order of Engine.scene, which sets the order in which Start, Update and
        // taps reach the components.
        if (scene == "Mainmenu")
        {
            var menu = Add<Mainmeu>("Mainmeu");
            menu.menuObject = Make("menuObject");
            // Made inactive so that only menuObject shows until a tap switches panels; Make on an
            // object with no components only flips activeSelf.
            menu.settingObject = Make("settingObject", false);
            menu.selectedControlsObject = Make("selectedControlsObject", false);
            menu.resetTiltSlider = Add<Slider>("resetTiltSlider");
            menu.resetTouchSlider = Add<Slider>("resetTouchSlider");
            menu.lbl_earning = Label("lbl_earning");
        }
        else if (scene == "Plane_Selector")
        {
            var levels = Add<LevelSelection_Script>("LevelSelection_Script");
            // Seven of each, with every unlocked button hidden and every locked one shown, so the
            // level script has to show the unlocked ones in Start.
            levels.UnLockedButton = Enumerable.Range(0, 7).Select(i => Make($"UnLockedButton[{i}]", false)).ToArray();
            levels.LockedButton = Enumerable.Range(0, 7).Select(i => Make($"LockedButton[{i}]")).ToArray();
        }
        else if (Regex.IsMatch(scene, "^Fighter[1-8]$"))
        {
            var ui = Add<GameUI>("GameUI");
            ui.btn_dialog = Make("btn_dialog");
            // Print and the tests read these sprite names off image_weapon, so "weapon_Icons[1]"
            // means the second weapon is shown.
            ui.weapon_Icons = new[] { new Sprite { name = "weapon_Icons[0]" }, new Sprite { name = "weapon_Icons[1]" } };
            ui.image_weapon = Add<Image>("image_weapon").gameObject;
            ui.lbl_kills = Label("lbl_kills");
            ui.lbl_score = Label("lbl_score");
            ui.lbl_base = Label("lbl_base");
            ui.lbl_noOfBullets = Label("lbl_noOfBullets");
            ui.lbl_playerArmor = Label("lbl_playerArmor");
            ui.lbl_gameOverEaring = Label("lbl_gameOverEaring");
            ui.lbl_missionCompleteEaring = Label("lbl_missionCompleteEaring");
            ui.lbl_outofBoundary = Make("lbl_outofBoundary", false);
            ui.gameOver = Make("gameOver", false);
            ui.missionComplete = Make("missionComplete", false);
            ui.Paused = Make("Paused", false);
            ui.gamePlay = Make("gamePlay");
            ui.endGamePlay = Make("endGamePlay", false);
            ui.planes = Enumerable.Range(0, 3).Select(i => Make($"planes[{i}]", false)).ToArray();
            Add<GamePlayUIButtonManager>("GamePlayUIButtonManager");
            Add<GameManager>("GameManager");
            // All of the player's components share one GameObject, so GetComponent from any of
            // them finds the rest; FlightSystem.WeaponControl finds the WeaponController added on
            // the next line.
            var player = Add<Plane_Player>("Player").gameObject;
            player.AddComponent<PlayerController>();
            // Two weapons, so SwitchWeapon cycles 0, 1, 0: the first has infinite ammo and the
            // second has 10 rounds.
            player.AddComponent<WeaponController>().WeaponLists = new[]
            {
                new Weapon { InfinityAmmo = true },
                new Weapon { Ammo = 10 },
            };
            player.AddComponent<DamageManager>();
            player.AddComponent<RadarSystem>();
            player.AddComponent<FlightSystem>();
            // Cameras[0] starts active; the first SwitchCameras moves current from 0 to 1 and
            // shows only Cameras[1].
            Add<FlightView>("FlightView").Cameras = new[] { Make("Cameras[0]"), Make("Cameras[1]", false) };
            Add<GamePlay_SelectedPlane>("GamePlay_SelectedPlane").Planes =
                new[] { Make("Planes[0]"), Make("Planes[1]", false), Make("Planes[2]", false) };
            Add<Timer_csharp>("Timer_csharp");
            Add<Plane_AI>("Enemy");
            Add<Envoriment_Enable>("Base1");
            Add<Envoriment_Enable>("Base2");
            // scene[^1] is the last character, so Fighter6, Fighter7 and Fighter8 also get a
            // USS_Wasp object with that tag, which FindGameObjectsWithTag finds while it is
            // active.
            if (scene[^1] >= '6') Make("USS_Wasp").tag = "USS_Wasp";
        }
    }

    static GameObject Make(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The new object is active, so AddComponent sends OnEnable at once.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Label(string name) => Add<Text>(name).gameObject;

    /// <summary>Runs one typed command: a button tap, wait, key, destroy or set.</summary>
    public static void Run(string command)
    {
        // words[0] is the command; an empty command would throw here, which Main prevents by
        // skipping blank lines.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            // Seconds become whole frames, for example "wait 0.1" gives 0.1 / 0.02 = 5 frames and
            // "wait 0.04" gives 2; zero or a negative time runs none.
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime); frames > 0; frames--)
                Engine.Step();
        }
        else if (words[0] == "key") Input.pressed = Enum.Parse<KeyCode>(words[1]);
        else if (words[0] == "destroy")
        {
            // Finds the first object with that name, active or not. Destroy only deactivates the
            // object, so OnDisable runs (Envoriment_Enable lowers counterObject) and the object
            // stays in the scene list.
            var target = Engine.scene.FirstOrDefault(o => o.name == words[1]);
            if (target) target.SetActive(false);
            else Console.WriteLine($"no object {words[1]} in this scene");
        }
        else if (words[0] == "set") Set(words[1], words[2]);
        else
        {
            // A button is the first component, in scene order, whose own class declares a public
            // parameterless method with that name; DeclaredOnly skips inherited methods. Objects
            // are not filtered by active state here.
            var button = Engine.scene.SelectMany(o => o.components).FirstOrDefault(c =>
                c.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null);
            if (button) Engine.Send(button, words[0]);
            else Console.WriteLine($"no button {words[0]} in this scene");
        }
    }

    /// <summary>Sets a PlayerPrefs key, a static field, or a field of the scene's first component of that type.</summary>
    static void Set(string path, string value)
    {
        // Example paths are "PlayerPrefs.Score", "Timer_csharp.seconds" and
        // "WeaponController.WeaponLists[1].Ammo".
        var parts = path.Split('.');
        if (parts[0] == "PlayerPrefs")
        {
            // Prefs can only be set as ints from here.
            PlayerPrefs.SetInt(parts[1], int.Parse(value));
            return;
        }
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // The scripts are in the global namespace, so a bare class name is its full name; an
        // unknown name gives null, and the next line then throws.
        var type = typeof(Program).Assembly.GetType(parts[0]);
        // A static field leaves target null, so GetValue and SetValue act on the static. Otherwise
        // target is the first component of that type in the scene, active or not; First throws if
        // there is none.
        object target = type.GetField(parts[1], all) is { IsStatic: true }
            ? null
            : Engine.scene.SelectMany(o => o.components).First(type.IsInstanceOfType);
        // For "WeaponController.WeaponLists[1].Ammo", i = 1 reads the array and moves target to
        // element 1, a Weapon, and i = 2 sets Ammo on that Weapon.
        for (int i = 1; i < parts.Length; i++)
        {
            var step = Regex.Match(parts[i], @"^(\w+)(?:\[(\d+)\])?$");
            // While target is null (a static), fields are looked up on the named type; after that
            // they are looked up on the runtime type of the value reached.
            var field = (target?.GetType() ?? type).GetField(step.Groups[1].Value, all);
            bool last = i == parts.Length - 1;
            if (step.Groups[2].Success)
            {
                var array = (Array)field.GetValue(target);
                int index = int.Parse(step.Groups[2].Value);
                // Invariant culture, so "0.25" parses with a dot whatever the machine's culture.
                if (last) array.SetValue(Convert.ChangeType(value, array.GetType().GetElementType(), CultureInfo.InvariantCulture), index);
                else target = array.GetValue(index);
            }
            else if (last) field.SetValue(target, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            else target = field.GetValue(target);
        }
    }

    static void Print()
    {
        Console.WriteLine($"scene {Application.loadedLevelName}, time scale {Time.timeScale}");
        // Every active object in scene order: a Text shows its text in quotes, otherwise an Image
        // shows its sprite's name in brackets, otherwise just the name.
        Console.WriteLine("  active: " + string.Join(", ", Engine.scene.Where(o => o.activeSelf).Select(o =>
            o.GetComponent<Text>() is Text text ? $"{o.name} \"{text.text}\""
            : o.GetComponent<Image>()?.sprite is Sprite sprite ? $"{o.name} [{sprite.name}]" : o.name)));
        // SortedDictionary, so prefs print in key order.
        Console.WriteLine("  prefs: " + string.Join(", ", PlayerPrefs.Values.Select(p => $"{p.Key}={p.Value}")));
    }
}
