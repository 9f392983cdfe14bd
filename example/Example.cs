// The engine's part: builds the objects of the game's scenes and wires their fields, runs the
// frames, and hands in the player's clicks from standard input, one a line:
// fight N, sword N, shield N (tier N), win, click. Run as: Example USER [samurai|knight].
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Example
{
    /// <summary>
    /// Maps a click's 1-based tier to a method-name suffix: "sword 2" sends CanAffordSecond,
    /// "shield 2" CanAffordShieldSecond; a tier outside 1 to 6 throws IndexOutOfRangeException.
    /// </summary>
    static readonly string[] tiers = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth" };
    public readonly showAllUsersCol colosseum;
    public readonly pressOnShopAndBuy shop;
    public readonly toggleObjects warrior;
    /// <summary>
    /// Every object made by Panel, in creation order; Run lists those that are active.
    /// </summary>
    readonly List<GameObject> panels = new();

    public Example(string user, bool samurai)
    {
        // These fields are set before any frame runs, so they are in place when the first
        // Engine.Frame calls Awake and then Start on every script in the order added.
        internetCalls calls = Add<internetCalls>("internetCalls");
        calls.LoggedInUsername = user;
        calls.IsSamurai = samurai;
        statsTextsToDisplayAndChanges stats = Add<statsTextsToDisplayAndChanges>("playerStats");
        (stats.level, stats.attack, stats.def, stats.money, stats.health) = (1, 10, 10, 1000, 100);
        colosseum = Add<showAllUsersCol>("colosseum");
        colosseum.displayDat = Add<displayDataFromPhp>("displayDataFromPhp");
        colosseum.victory = Panel("victory");
        colosseum.defeat = Panel("defeat");
        // Gives each public Text field of both scripts a fresh Text component on an object named
        // after the field; its text stays null until a script writes it.
        foreach (MonoBehaviour script in new MonoBehaviour[] { stats, colosseum })
            foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(Text)))
                field.SetValue(script, Add<Text>(field.Name));
        shop = Add<pressOnShopAndBuy>("shop");
        shop.objects = new[] { Panel("swordShop"), Panel("shieldShop") };
        warrior = Add<toggleObjects>("warrior");
        warrior.attack = Panel("attack");
        warrior.defense = Panel("defense");
        Login login = Add<Login>("login");
        login.user = user;
        Add<showuser>("showuser").onoma = login;
        Add<loadImage>("portrait");
        Add<buyWeapons>("buyWeapons");
    }

    /// <summary>
    /// Each call makes a new object; a MonoBehaviour component is queued so its Awake and Start run
    /// on the next frame.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

    GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    /// <summary>
    /// Engine.Call looks the method up by name: an unknown name does nothing, and parameters are
    /// passed as null, so an int gets 0; fight, sword or shield without a second word throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void Click(string line)
    {
        string[] words = line.Split(' ');
        statsTextsToDisplayAndChanges stats = statsTextsToDisplayAndChanges._Instance;
        if (words[0] == "fight") colosseum.SendMessage("fight" + words[1]);
        else if (words[0] == "sword") stats.SendMessage("CanAfford" + tiers[int.Parse(words[1]) - 1]);
        else if (words[0] == "shield") stats.SendMessage("CanAffordShield" + tiers[int.Parse(words[1]) - 1]);
        else if (words[0] == "win") stats.SendMessage("UpgradePlayerStats");
        else if (words[0] == "click") warrior.SendMessage("OnMouseDown");
        else Console.WriteLine("unknown click: " + line);
    }

    // Runs frames until no script waits for anything, then prints what the screen shows.
    public void Run()
    {
        // At least one frame runs even when nothing waits, so OnGUI draws and destroyed objects
        // are removed; a coroutine that keeps yielding keeps this loop going.
        do Engine.Frame(); while (!Engine.Idle);
        foreach (MonoBehaviour script in new MonoBehaviour[] { statsTextsToDisplayAndChanges._Instance, colosseum })
            Console.WriteLine(script.name + ": " + string.Join(" ", script.GetType().GetFields()
                .Where(f => f.FieldType == typeof(Text) && !string.IsNullOrEmpty(((Text)f.GetValue(script)).text))
                .Select(f => f.Name + "=" + ((Text)f.GetValue(script)).text)));
        // stats stays null until a reply arrives without error; until then an empty list is
        // printed.
        Console.WriteLine("own warrior: " + string.Join(",", displayDataFromPhp._Instance.stats ?? new string[0]));
        Console.WriteLine("active: " + string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name)));
    }

    static void Main(string[] args)
    {
        // Any second argument other than samurai picks the knight.
        Example game = new Example(args[0], args.Length > 1 && args[1] == "samurai");
        game.Run();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            game.Click(line);
            game.Run();
        }
    }
}
