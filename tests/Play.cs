using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is the engine's, which is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh as the example does, and plays it as the engine would.
/// </summary>
static class Play
{
    public static Menus_Script_Handler Menu()
    {
        PlayerPrefs.saved.Clear();
        PELDERIXInAppPurchases.bought.Clear();
        GameConstants.swordNumber = 1;
        Scenes.Start();
        return Find<Menus_Script_Handler>();
    }

    /// <summary>
    /// Plays level n from the menu's level selection, with that many levels unlocked.
    /// </summary>
    public static Gameplay_Script_Handler Level(int n, int unlocked)
    {
        Menus_Script_Handler menu = Menu();
        PlayerPrefs.SetInt(GameConstants.unlockedPref, unlocked);
        menu.playButton();
        menu.PlayLevel(n);
        if (n > 2)
            menu.startGame();
        Engine.Frame(0.02f);
        return Gameplay_Script_Handler.gsh;
    }

    public static T Find<T>() where T : Component
    {
        return (T)Scenes.Find(typeof(T));
    }

    public static void Frame()
    {
        Engine.Frame(0.02f);
    }

    public static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// What the game prints while it does that: ads, sounds and what the phone opens.
    /// </summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
