// The start: does the engine's part of starting the game (the scenes, the frames) and takes typed
// commands from standard input until quit, the end of input, or the game's exit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "prefs.json");
        Scenes.Register();
        SceneManager.LoadScene("start");
        Engine.Step();
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        Console.WriteLine("> " + line.Trim());
        GameObject target = words.Length > 1 ? Engine.FindPath(words[1]) : null;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                foreach (GameObject root in words.Length > 1 ? new[] { target } : Engine.Roots())
                    if (root != null) Show(root.transform, 0);
                return true;
            case "key" when words.Length == 2 && words[1] == "escape":
                Input.ReleaseKey(KeyCode.Escape);
                break;
            case "tap" when Usable(target, words):
                foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
                    handler.OnPointerClick(new PointerEventData());
                break;
            case "call" when words.Length > 2 && Usable(target, words):
                target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "tap":
            case "call":
                return true;
            default:
                Console.WriteLine("commands: tap PATH | call PATH METHOD [ARG] | key escape | wait SECONDS | show [PATH] | quit");
                return true;
        }
        Engine.Step();
        return true;
    }

    private static bool Usable(GameObject target, string[] words)
    {
        if (target == null) Console.WriteLine("no object " + words[1]);
        else if (!target.activeInHierarchy) Console.WriteLine(words[1] + " is not active");
        return target != null && target.activeInHierarchy;
    }

    private static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        Slider slider = t.GetComponent<Slider>();
        Block block = t.GetComponent<Block>();
        int sameName = t.parent == null ? 0 : t.parent.Cast<Transform>().Where(s => s.name == t.name).ToList().IndexOf(t);
        Console.WriteLine(new string(' ', depth * 2) + t.name + (sameName > 0 ? "#" + (sameName + 1) : "")
            + (block != null ? " at " + block.coord : "") + (t.localScale.x == 0 ? " (hidden)" : "")
            + (text != null ? " \"" + text.text.Replace("\r\n", " ").Replace("\n", " ") + "\"" : "")
            + (slider != null ? " value=" + slider.value.ToString(CultureInfo.InvariantCulture) : ""));
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
