// Test helper: starts the game as the player does, in the one static world, and runs its commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public abstract class World
{
    protected World()
    {
        Engine.Reset();
        Scenes.Register();
        // Entity's statics outlive a test and its type initializer runs once in the process, so
        // the pop-up flags, volumes and achievements are set back to a new install's values.
        foreach (FieldInfo field in typeof(Entity).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.Name.StartsWith("Is") && field.FieldType == typeof(bool)) field.SetValue(null, false);
            if (field.Name.StartsWith("achievement_")) field.SetValue(null, 0);
        }
        Entity.IsBGMSave = Entity.IsSoundSave = 1f;
    }

    /// <summary>Loads the "playing" scene and runs it until the main map is up.</summary>
    protected static void StartPlaying()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("playing");
        Engine.Step();
        Engine.Run(0.1f);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static GameObject At(string path)
    {
        GameObject found = Engine.FindPath(path);
        Assert.NotNull(found);
        return found;
    }

    /// <summary>What the commands print, for the toasts and the activity's calls.</summary>
    protected static string Output(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); }
        finally { Console.SetOut(original); }
        return captured.ToString();
    }
}
