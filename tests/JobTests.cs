/*
 * Runs the scene that Example builds against a GameServer on a free local port. It checks what the
 * scripts leave on the console, in their Text fields and in the panels. The constructor clears the
 * previous test's objects and static instances, then starts the server and captures console
 * output. Tests drive the scene either by Click followed by Run, or by calling Engine.Frame and
 * script methods directly to look between frames.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The scripts' instances are static and shared, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scene of example/ afresh against its own game server stand-in, whose
/// warriors.txt holds four warriors; the player "hero" is Leonidas, slot 1.
/// </summary>
public class JobTests : IDisposable
{
    readonly StringWriter console = new();
    readonly HttpListener server;

    public JobTests()
    {
        // Destroy only queues objects; this frame removes the previous test's objects and scripts
        // so they no longer draw or wait.
        Engine.objects.ForEach(o => UnityEngine.Object.Destroy(o));
        Engine.Frame();
        // The static instances outlive their objects; left set, the new internetCalls and
        // displayDataFromPhp would find an old instance in Awake and destroy their own object.
        internetCalls._Instance = null;
        displayDataFromPhp._Instance = null;
        statsTextsToDisplayAndChanges._Instance = null;
        // Port 0 lets the system pick a free port; the probe is stopped so the server can bind it.
        TcpListener probe = new(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new GameServer(Path.Combine(AppContext.BaseDirectory, "warriors.txt")).Start(port);
        Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
        Console.SetOut(console);
    }

    /// <summary>
    /// Closing the listener makes IsListening false, which ends the server's answering thread.
    /// </summary>
    public void Dispose() { server.Close(); }

    Example Play(bool samurai = false)
    {
        Example game = new Example("hero", samurai);
        game.Run();
        return game;
    }

    Example PlayAndClick(params string[] clicks)
    {
        Example game = Play();
        foreach (string click in clicks)
        {
            game.Click(click);
            game.Run();
        }
        return game;
    }

    static statsTextsToDisplayAndChanges Stats => statsTextsToDisplayAndChanges._Instance;

    [Theory]
    [InlineData(true, "64x96")]
    [InlineData(false, "96x64")]
    public void PortraitIsTheChosenCharacters235PixelsAboveTheBottom(bool samurai, string size)
    {
        Play(samurai);
        Assert.Contains("Area Rect { x = 0, y = 365, width = 200, height = 500 } Texture2D " + size, console.ToString());
    }

    [Fact]
    public void ShopObjectsAreSetActiveAgainOnEveryGuiEvent()
    {
        Example game = Play();
        game.shop.objects[1].SetActive(false);
        Engine.Frame();
        Assert.All(game.shop.objects, o => Assert.True(o.activeSelf));
    }

    [Fact]
    public void ClickShowsAttackAndDefence()
    {
        Example game = PlayAndClick("click");
        Assert.True(game.warrior.attack.activeSelf && game.warrior.defense.activeSelf);
    }

    [Fact]
    public void ColosseumFillsTheSlotsOfTheWarriorsAndLeavesTheRestEmpty()
    {
        showAllUsersCol col = Play().colosseum;
        Assert.Equal(new[] { "Leonidas", "3", "12", "10", "500" },
            new[] { col.m_NameText.text, col.m_LevelText.text, col.m_AttackText.text, col.m_DefendText.text, col.m_HealthText.text });
        Assert.Equal(new[] { "Paris", "1", "5", "4", "200" },
            new[] { col.m_NameText3.text, col.m_LevelText3.text, col.m_AttackText3.text, col.m_DefendText3.text, col.m_HealthText3.text });
        // Slots the reply does not fill keep the null text of a new Text component.
        Assert.Null(col.m_LevelText4.text);
        Assert.Null(col.m_NameText9.text);
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void ColosseumDrawsNoUsersWhenTheServerDoesNotAnswer()
    {
        // With the server closed before the scene starts, the request fails and WWW sets error.
        server.Close();
        Play();
        Assert.Contains("Box No users", console.ToString());
    }

    [Fact]
    public void OwnWarriorIsFetched()
    {
        Play();
        // The guser reply leaves out the user column, so the row starts at the warrior's name.
        Assert.Equal("Leonidas,3,12,10,1000,500", string.Join(",", displayDataFromPhp._Instance.stats));
        Assert.Equal("Leonidas", displayDataFromPhp._Instance.warriorname);
    }

    [Fact]
    public void FightingOnesOwnWarriorSendsNothing()
    {
        Example game = PlayAndClick("fight 1");
        Assert.Contains("ESU EISAI", console.ToString());
        Assert.DoesNotContain("LoadScene", console.ToString());
        Assert.False(game.colosseum.victory.activeSelf || game.colosseum.defeat.activeSelf);
    }

    [Fact]
    public void LostFightShowsDefeatForThreeSecondsChangesNoStatsAndLoadsTheMainScene()
    {
        Example game = Play();
        game.Click("fight 2");
        // Runs at most 5000 frames until defeat shows, then 170 more: 170 sixtieths is about 2.83
        // seconds of game time, under three, so no scene may be loaded yet; Run then goes on to
        // the end of the wait.
        for (int frame = 0; frame < 5000 && !game.colosseum.defeat.activeSelf; frame++) Engine.Frame();
        for (int frame = 0; frame < 170; frame++) Engine.Frame();
        Assert.DoesNotContain("LoadScene", console.ToString());
        game.Run();
        Assert.True(game.colosseum.defeat.activeSelf);
        Assert.False(game.colosseum.victory.activeSelf);
        Assert.Equal("Leonidas,3,12,10,1000,500", string.Join(",", displayDataFromPhp._Instance.stats));
        Assert.Contains("LoadScene: New! 3D - Demo", console.ToString());
    }

    [Fact]
    public void WonFightWritesLevelMoneyAndHealthIntoStatsAndLoadsTheMainScene()
    {
        Example game = PlayAndClick("fight 4", "fight 4", "fight 4");
        Assert.True(game.colosseum.victory.activeSelf);
        Assert.False(game.colosseum.defeat.activeSelf);
        Assert.Equal("Leonidas,4,12,10,1200,600", string.Join(",", displayDataFromPhp._Instance.stats));
        Assert.Contains("LoadScene: New! 3D - Demo", console.ToString());
    }

    [Fact]
    public void SavedUserIsLoggedFromTheKeyOfItsLogin()
    {
        File.WriteAllText("PlayerPrefs.txt", "hero=Leonidas of Sparta\n");
        try
        {
            Play();
        }
        finally
        {
            File.Delete("PlayerPrefs.txt");
        }
        Assert.Contains("Leonidas of Sparta", console.ToString());
    }

    [Fact]
    public void PlayerStatsAreShownAndOneInstanceIsKept()
    {
        Play();
        statsTextsToDisplayAndChanges kept = Stats;
        // A second component waking while the first is kept must leave _Instance unchanged and
        // have its object removed by the end of that one frame.
        new GameObject("second").AddComponent<statsTextsToDisplayAndChanges>();
        Engine.Frame();
        Assert.Same(kept, Stats);
        Assert.Null(GameObject.Find("second"));
        Assert.Equal(new[] { "1", "10", "10", "1000", "100" },
            new[] { kept.m_LevelText.text, kept.m_AttackText.text, kept.m_DefendText.text, kept.m_MoneyText.text, kept.m_HealthText.text });
    }

    [Fact]
    public void UpgradeRaisesTheLevelOnTheThirdCallOnly()
    {
        // Two wins by click leave level 1; the third call, made directly, raises level 1 to 2,
        // money 1000 to 1200 and health 100 to 200.
        PlayAndClick("win", "win");
        Assert.Equal("1", Stats.m_LevelText.text);
        Stats.UpgradePlayerStats(1);
        Assert.Equal(new[] { "2", "1200", "200" }, new[] { Stats.m_LevelText.text, Stats.m_MoneyText.text, Stats.m_HealthText.text });
    }

    [Fact]
    public void SwordsAndShieldsAreBoughtAtTheirOwnPrices()
    {
        // From 1000 coins, 10 attack and 10 defence, the two purchases leave 600, 15 and 17.
        PlayAndClick("sword 1", "shield 2");
        Assert.Equal(new[] { "600", "15", "17" }, new[] { Stats.m_MoneyText.text, Stats.m_AttackText.text, Stats.m_DefendText.text });
    }

    [Fact]
    public void PurchasesWithTooFewCoinsOrBelowLevelFiveAreRefused()
    {
        Play();
        // At level 1 the fourth sword is refused; with 100 coins the first shield is refused too,
        // and no stat changes.
        Assert.False(Stats.CanAffordFourth(0));
        Stats.money = 100;
        Assert.False(Stats.CanAffordShieldFirst(0));
        Assert.Equal((1, 10, 10, 100), (Stats.level, Stats.attack, Stats.def, Stats.money));
    }
}
