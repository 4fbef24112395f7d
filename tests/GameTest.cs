using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game on an empty save and plays it through the example's commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        // Prefs are static and kept on disk, so all tests share them; they are wiped before the
        // game starts, and tests run one at a time for the same reason.
        PlayerPrefs.DeleteAll();
        Commands.Start();
    }

    protected static Game_Controller Controller => Singleton<Game_Controller>.Instance;

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static T Script<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The text on the named object, or on its first child.</summary>
    protected static string Label(string name)
    {
        GameObject o = GameObject.Find(name);
        // If neither the object nor its first child has a Text, or the object is missing, this
        // throws rather than returning null.
        return (o.GetComponent<Text>() ?? o.transform.GetChild(0).GetComponent<Text>()).text;
    }

    protected static string Output(params string[] lines) => Output(() => Run(lines));

    protected static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static void ToCars(string menuButton = "Play", int level = 1)
    {
        Run("click Privacy_Policy Button_Clicked Accept", "click MainMenuUI ButtonClicked " + menuButton, "wait 0.3");
        if (menuButton == "Play")
            Run("click Level_SelectionUI ButtonClicked " + level, "wait 0.3");
    }

    /// <summary>Plays a level from the menu, past the starting dialog.</summary>
    protected static void Play(int level, string menuButton = "Play")
    {
        // Raises the saved furthest level so this level's button is enabled, and never lowers it.
        PlayerPrefs.SetInt("Mission1Levels", Math.Max(level, PlayerPrefs.GetInt("Mission1Levels", 1)));
        ToCars(menuButton, level);
        // Loading GamePlay takes between 1.9 and 2.1 s, so 2.1 s is waited before the starting
        // dialog can be closed.
        Run("click car_selection_Handler other_buttons_Clicks Play", "wait 2.1", "click Game_play_Handler ButtonClicked OK");
    }

    protected static void Shoot(int first, int last)
    {
        for (int i = first; i <= last; i++)
            Run("shoot Balloon_" + i);
        Run("wait 0.2");
    }
}
