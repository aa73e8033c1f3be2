// The Home jobs, played through the start's console.
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// No "engine" collection; every test here plays through Play.Game.
/// </summary>
public class HomeTests
{
    [Fact]
    public void GameButtonOpensLevelScreenAndBackCloses()
    {
        // Online, the level screen shows a banner ad, which leaves with it on Back.
        string o = Play.Game("click tpot\nscreen\nclick back\nscreen", online: true);
        Assert.Contains("levelscreen", Play.Screen(o, 1));
        Assert.Contains("[banner ad showing]", Play.Screen(o, 1));
        Assert.Contains("mainscreen", Play.Screen(o, 2));
        Assert.DoesNotContain("levelscreen", Play.Screen(o, 2));
        Assert.DoesNotContain("[banner ad showing]", Play.Screen(o, 2));
    }

    [Theory]
    [InlineData("tpot", "TPotEasy")]
    [InlineData("fdrop", "FruitDrop")]
    [InlineData("pball", "BallPuzzle")]
    public void EasyLoadsTheGameScene(string game, string scene)
    {
        string o = Play.Game("click " + game + "\nclick easy\nscreen");
        // The Home scene's objects are gone once the game scene loads.
        Assert.DoesNotContain("HOME @", Play.Screen(o, 1));
        Assert.Contains(scene, Play.Screen(o, 1));
    }

    [Fact]
    public void MemoryBoxHasNoSceneAndHomeStays()
    {
        string o = Play.Game("click mbox\nclick easy\nscreen");
        // No scene exists for MemoryBox: the load error is logged and the level screen stays.
        Assert.Contains("log: error: Scene 'MemoryBox' couldn't be loaded", o);
        Assert.Contains("levelscreen", Play.Screen(o, 1));
    }

    [Fact]
    public void BrainiacOfflineDoesNothing()
    {
        string o = Play.Game("click tpot\nclick brainiac\nscreen");
        // Offline, Brainiac shows no ad and stays on the level screen.
        Assert.DoesNotContain("ad: ", o);
        Assert.Contains("levelscreen", Play.Screen(o, 1));
    }

    [Theory]
    [InlineData("profile")]
    [InlineData("leaderboard")]
    public void OfflineProfileAndLeaderboardAskForConnection(string button)
    {
        string o = Play.Game("click " + button + "\nscreen\nclick OK\nscreen");
        // Offline, these buttons show the connection message, and OK closes it.
        Assert.Contains("message \"Please check your internet connection.\"", Play.Screen(o, 1));
        Assert.DoesNotContain("message", Play.Screen(o, 2));
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        string o = Play.Game("click help\nscreen\nclick closehelp\nscreen");
        Assert.Contains("HelpScreenHome(Clone)", Play.Screen(o, 1));
        Assert.DoesNotContain("HelpScreenHome", Play.Screen(o, 2));
    }

    [Fact]
    public void SettingsSwitchAndLastAfterRestart()
    {
        string prefs = Play.NewPrefs();
        // Screen 1 shows the defaults; screen 2 shows sound and music off in Spanish; the second
        // run with the same prefs keeps all three.
        string o = Play.Game("click settings\nscreen\nclick sound\nclick music\nclick spanish\nscreen", prefs: prefs);
        Assert.Contains("\"Sound FX: On\"", Play.Screen(o, 1));
        Assert.Contains("\"Music FX: On\"", Play.Screen(o, 1));
        Assert.Contains("\"Language: English\"", Play.Screen(o, 1));
        Assert.Contains("\"Sonido FX: No\"", Play.Screen(o, 2));
        Assert.Contains("\"Música FX: No\"", Play.Screen(o, 2));
        Assert.Contains("\"Idioma: Español\"", Play.Screen(o, 2));
        string again = Play.Game("click settings\nscreen", prefs: prefs);
        Assert.Contains("\"Sonido FX: No\"", Play.Screen(again, 1));
        Assert.Contains("\"Música FX: No\"", Play.Screen(again, 1));
        // The Profile label in Spanish.
        Assert.Contains("\"Perfil\"", Play.Screen(again, 1));
    }

    [Fact]
    public void AboutPrintsItsAddress()
    {
        // About's link shows up as an open-url line in the output.
        Assert.Contains("open url: https://www.example.com/about", Play.Game("click about"));
    }

    [Fact]
    public void ButtonPlaysItsSoundUnlessSoundIsOff()
    {
        string o = Play.Game("click help\nclick closehelp\nclick settings\nclick sound\nclick closesettings\nclick help");
        // Before the "> click sound" echo, help, closehelp and settings each play the button
        // sound, 3 in all; after sound is switched off, closesettings and help play none.
        string[] parts = o.Split("> click sound");
        Assert.Equal(3, parts[0].Split("sound: buttonSound").Length - 1);
        Assert.DoesNotContain("sound: buttonSound", parts[1]);
    }

    [Fact]
    public void OnScreenLogShowsLinesAndClearEmptiesIt()
    {
        string o = Play.Game("click mbox\nclick easy\nscreen\nclick Clear\nscreen");
        // The load error shows in the on-screen log; Clear empties it.
        Assert.Contains("[gui text area] \"Scene 'MemoryBox' couldn't be loaded", Play.Screen(o, 1));
        Assert.DoesNotContain("[gui", Play.Screen(o, 2));
    }
}

public class HomeRuleTests
{
    /// <summary>
    /// The domain needs a dot; a leading dot, doubled dots, a hyphen starting the domain or a space
    /// make the address invalid.
    /// </summary>
    [Theory]
    [InlineData("ann@example.com", true)]
    [InlineData("a.b-c@mail.example.org", true)]
    [InlineData("ann@example", false)]
    [InlineData(".ann@example.com", false)]
    [InlineData("an..n@example.com", false)]
    [InlineData("ann@-example.com", false)]
    [InlineData("ann example@example.com", false)]
    public void EmailCheck(string email, bool valid)
    {
        Assert.Equal(valid, MyUtils.IsValidEmail(email));
    }

    [Fact]
    public void BoolSettingsAreTheStringsTrueAndFalse()
    {
        // Stored as the lowercase string "true".
        MyUtils.SetBool("TestFlag", true);
        Assert.Equal("true", PlayerPrefs.GetString("TestFlag"));
        Assert.True(MyUtils.GetBool("TestFlag"));
        // Only the exact "true" reads as true; "True" and a missing key read false.
        PlayerPrefs.SetString("TestFlag", "True");
        Assert.False(MyUtils.GetBool("TestFlag"));
        Assert.False(MyUtils.GetBool("NoSuchFlag"));
    }

    [Fact]
    public void TranslaterSpeaksBothLanguages()
    {
        // Key 15 reads "Settings" in English and "Ajustes" in Spanish, through both the static
        // call and the int extension.
        Settings.Language = "en";
        Assert.Equal("Settings", Translater.TransLate(15));
        Settings.Language = "es";
        Assert.Equal("Ajustes", Translater.TransLate(15));
        Assert.Equal("Ajustes", 15.TransLate());
        // English is set back for the tests that follow.
        Settings.Language = "en";
    }
}

/// <summary>
/// These tests drive the in-process engine, so they join the "engine" collection.
/// </summary>
[Collection("engine")]
public class DialogTests
{
    [Fact]
    public void DialogsReuseTheirInstanceAndCallBackOnOK()
    {
        // Reset, then register the Home scene so the dialogs have a scene to show in.
        Engine.Reset();
        HomeScene.Register();
        int called = 0;
        // The first dialog has no callback; OK just closes it.
        Dialogs.ShowOKDialog("first");
        GameConsole.Execute("click OK");
        Dialogs.ShowOKDialog("second", () => called++);
        string screen = GameConsole.Screen();
        // One DIALOGS line after two dialogs: the second reused the first's object.
        Assert.Single(screen.Split('\n'), l => l.StartsWith("DIALOGS"));
        Assert.Contains("message \"second\"", screen);
        GameConsole.Execute("click OK");
        // The second dialog's callback runs once on OK.
        Assert.Equal(1, called);
        Assert.DoesNotContain("message", GameConsole.Screen());
        // Reset so no dialog is left for the next test.
        Engine.Reset();
    }
}
