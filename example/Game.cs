/*
 * Builds a balloon-popping scene out of GameObjects and components with preset values, then drives
 * it with text commands. The constructor resets the static player loop and loads PlayerPrefs
 * before adding any component, because each AddComponent of a behaviour registers it with the
 * loop. It ends with one frame, which runs every Start. Execute parses a command and then does one
 * of three things: it invokes the named button's onClick with one frame per click, runs the loop
 * for a number of seconds, or saves prefs on quit. Screen renders the fields, the visible labels
 * and buttons, and the play counts since the previous screen, which Since keeps in three counters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

// The host's part of the game: builds in code the scene that Unity would load, with the values an
// inspector would hold, runs the player loop and plays it from typed commands.
public class Game
{
    /// <summary>
    /// Printed for any line that matches no command, such as an unknown button name, a count of
    /// zero or less, a negative wait, or extra words.
    /// </summary>
    const string Usage = "usage: click NAME [TIMES] | wait SECONDS | quit";

    public readonly MainBallonScript Main;
    public readonly BalloonChanger Balloon;
    /// <summary>
    /// Index i of each array is paired with the i-th name in the constructor, so the first entry of
    /// ClickUpgrades is "Pin" and the first entry of SecUpgrades is "Bird".
    /// </summary>
    public readonly UpgradeButtonClick[] ClickUpgrades = new UpgradeButtonClick[3];
    public readonly UpgradeButtonSec[] SecUpgrades = new UpgradeButtonSec[3];
    public readonly GameObject ClickShop, SecShop;
    /// <summary>
    /// Keyed by the exact word typed after "click", for example "pin", "wind", "balloon" or
    /// "click-shop". A repeated name replaces the earlier button.
    /// </summary>
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    readonly List<Text> labels = new List<Text>();
    /// <summary>
    /// Play counts that Screen has already reported. adverts starts from the current static
    /// Advertisement.Shown, because that count carries over from earlier Game instances and only
    /// new adverts should appear.
    /// </summary>
    int sounds, particles, adverts = Advertisement.Shown;

    public Game(string prefsPath)
    {
        // The loop is static, so without this the behaviours and timers of a previous Game would
        // keep running alongside the new ones.
        PlayerLoop.Reset();
        // Loaded before any component exists, so whatever reads PlayerPrefs during the first
        // frame's Start sees the file's saved values.
        PlayerPrefs.Load(prefsPath);
        ClickShop = new GameObject("click shop");
        SecShop = new GameObject("sec shop");

        var scripts = new GameObject("scripts");
        Main = scripts.AddComponent<MainBallonScript>();
        Main.PopsPerClickCount = 1;
        // With a null parent the label is a root object, so it stays active whichever shop panel
        // is open.
        Main.Pops = Add<Text>("Pops", null);
        Main.PopsPerSec = Add<Text>("PopsPerSec", null);
        Main.PopsPerClick = Add<Text>("PopsPerClick", null);

        Balloon = scripts.AddComponent<BalloonChanger>();
        Balloon.BalloonHealth = Add<Slider>("health", null);
        Balloon.PopParticleSystem = Add<ParticleSystem>("pop particles", null);
        Balloon.PopSound = Add<AudioSource>("pop sound", null);
        // Names run from balloon-1 to balloon-22, so index 0 holds "balloon-1" and index 21 holds
        // "balloon-22".
        Balloon.NextBallon = Enumerable.Range(1, 22).Select(i => new Sprite { name = "balloon-" + i }).ToArray();
        // Main.Clicked is registered before ChangeBalloon, and listeners run in the order they
        // were added, so points are counted before damage on each tap.
        Balloon.BallonButton = AddButton("balloon", null, Main.Clicked);
        Balloon.BallonButton.gameObject.AddComponent<Image>();
        // A tap earns points and deals damage.
        Balloon.BallonButton.onClick.AddListener(Balloon.ChangeBalloon);

        string[] clickNames = { "Pin", "Dart", "Cactus" }, secNames = { "Bird", "Wind", "Hail" };
        for (int i = 0; i < 3; i++)
        {
            var click = ClickUpgrades[i] = scripts.AddComponent<UpgradeButtonClick>();
            click.ItemName = clickNames[i];
            // Click upgrades cost 10, 100 and 1000 and have UpgradeNumber 2, 10 and 50 for i = 0,
            // 1 and 2.
            click.Cost = 10 * (float)Math.Pow(10, i);
            click.UpgradeNumber = 2 * (int)Math.Pow(5, i);
            click.BalloonButton = Main;
            click.BalloonChanger = Balloon;
            // The label is parented to the shop panel, so Screen shows it only while that panel is
            // active.
            click.InfoLabel = AddLabel(clickNames[i], ClickShop);
            AddButton(clickNames[i].ToLowerInvariant(), ClickShop, click.BuyUpgradeClick);

            var sec = SecUpgrades[i] = scripts.AddComponent<UpgradeButtonSec>();
            sec.ItemName = secNames[i];
            // Per-second upgrades cost 50, 500 and 5000 and have UpgradeNumber 1, 5 and 25.
            sec.Cost = 50 * (float)Math.Pow(10, i);
            sec.UpgradeNumber = (int)Math.Pow(5, i);
            sec.BalloonButton = Main;
            sec.BalloonChanger = Balloon;
            sec.InfoLabel = AddLabel(secNames[i], SecShop);
            AddButton(secNames[i].ToLowerInvariant(), SecShop, sec.BuyUpgradeSec);
        }
        // Panel buttons are roots, so they can always be clicked; each names its own panel to open
        // and the other panel to hide.
        AddPanelButton("click-shop", ClickShop, SecShop);
        AddPanelButton("sec-shop", SecShop, ClickShop);
        scripts.AddComponent<AdScript>();

        // Added last, so its Start runs after the others' (Unity's Script Execution Order).
        var save = scripts.AddComponent<SaveScript>();
        save.MainBallonScript = Main;
        save.BalloonChanger = Balloon;
        (save.UpgradeButtonClick1, save.UpgradeButtonClick2, save.UpgradeButtonClick3) = (ClickUpgrades[0], ClickUpgrades[1], ClickUpgrades[2]);
        (save.UpgradeButtonSec1, save.UpgradeButtonSec2, save.UpgradeButtonSec3) = (SecUpgrades[0], SecUpgrades[1], SecUpgrades[2]);
        // This runs Start on every behaviour in the order it was added, then Update on each of
        // them, all in the same frame.
        PlayerLoop.Frame();
    }

    /// <summary>
    /// A null parent leaves the new object's transform without a parent, making it a top-level
    /// object.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject.AddComponent<T>();
    }

    Text AddLabel(string name, GameObject panel)
    {
        var label = Add<Text>(name, panel);
        labels.Add(label);
        return label;
    }

    Button AddButton(string name, GameObject parent, UnityAction onClick)
    {
        var button = buttons[name] = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Adds no onClick listener of its own; the button is handed to PanelLogic together with the
    /// panel to open and the panel to hide.
    /// </summary>
    void AddPanelButton(string name, GameObject panel, GameObject otherPanel)
    {
        var button = buttons[name] = Add<Button>(name, null);
        var logic = button.gameObject.AddComponent<PanelLogic>();
        logic.ButtonToClick = button;
        logic.PanelToOpen = panel;
        logic.PanelToHide = otherPanel;
    }

    // Runs one typed command and prints the screen; false once the game quits.
    public bool Execute(string line)
    {
        // Runs of spaces are collapsed, so "click  pin " works, but tabs are not treated as
        // separators.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int times = 1;
        // Only a bare "quit" matches. It returns before printing the screen, and "quit now" falls
        // through to the usage text.
        if (words.SequenceEqual(new[] { "quit" }))
        {
            PlayerPrefs.Save();
            return false;
        }
        // times stays 1 when no count is given. For "click balloon 10" the count parses to 10,
        // while "0" or "x" fail the check and print the usage text.
        if (words.Length is 2 or 3 && words[0] == "click" && buttons.TryGetValue(words[1], out var button)
            && (words.Length == 2 || int.TryParse(words[2], out times) && times > 0))
        {
            // Visibility is checked once, before the loop, so a click that hides the button's own
            // panel does not stop the remaining clicks.
            if (!button.gameObject.activeInHierarchy)
                Console.WriteLine(words[1] + " is on a hidden panel and cannot be clicked");
            else
                for (int i = 0; i < times; i++)
                {
                    button.onClick.Invoke();
                    // One frame per click lets Update see every tap and also advances game time:
                    // ten clicks are ten frames, or 0.2 s at 50 frames per second.
                    PlayerLoop.Frame();
                }
        }
        else if (words.Length == 2 && words[0] == "wait"
            && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0)
            PlayerLoop.Run(seconds);
        else
            Console.WriteLine(Usage);
        // The screen is printed after every command except quit, including after usage errors.
        Console.WriteLine(Screen());
        return true;
    }

    public string Screen()
    {
        var slider = Balloon.BalloonHealth;
        var open = new[] { ClickShop, SecShop }.Where(panel => panel.activeInHierarchy).Select(panel => panel.name).ToList();
        var played = Since(ref sounds, Balloon.PopSound.Plays, "pop sound") + Since(ref particles, Balloon.PopParticleSystem.Plays, "particles")
            + Since(ref adverts, Advertisement.Shown, "adverts");
        var lines = new List<string>
        {
            $"Pops: {Main.Pops.text} | {Main.PopsPerSec.text} | {Main.PopsPerClick.text}",
            $"health: {slider.value}/{slider.maxValue} | look: {Balloon.BallonButton.image.sprite.name}",
            "open panel: " + (open.Count > 0 ? string.Join(", ", open) : "none"),
        };
        // Each label from an open panel becomes one line, so "Pin\nPPC: 2" is shown as "Pin | PPC:
        // 2".
        lines.AddRange(labels.Where(label => label.gameObject.activeInHierarchy).Select(label => label.text.Replace("\n", " | ")));
        lines.Add("buttons: " + string.Join(", ", buttons.Where(pair => pair.Value.gameObject.activeInHierarchy).Select(pair => pair.Key)));
        lines.Add("played:" + (played == "" ? " nothing" : played));
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// With seen = 3 and now = 5 this returns " pop sound x2" and sets seen to 5. When now is not
    /// above seen it returns "" and still stores now.
    /// </summary>
    static string Since(ref int seen, int now, string what)
    {
        var text = now > seen ? $" {what} x{now - seen}" : "";
        seen = now;
        return text;
    }
}
