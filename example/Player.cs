/*
 * Drives the game from text: Begin registers the map and kitchen scene builders once and loads the
 * map, and Main then feeds each line read from the console to Do until input ends. Do answers with
 * an empty string on success, or a one-line message otherwise.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The phone's part: registers the two scenes, opens the level map and turns the player's typed
/// lines into taps, drags, waits and a look at the screen.
/// </summary>
public static class Player
{
    public static void Begin()
    {
        // The check keeps a second call from registering the builders again, so the map stays at
        // index 0 and the kitchen at index 1.
        if (Engine.scenes.Count == 0)
        {
            Engine.scenes.Add(Scenes.Map);
            Engine.scenes.Add(Scenes.Kitchen);
        }
        Engine.LoadScene(0);
    }

    public static string Do(string line)
    {
        // Only spaces separate words, and runs of spaces yield no empty words; an empty line gives
        // command "" and falls through to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "click" && words.Length == 2)
        {
            return Engine.Tap(Engine.Find(words[1])) ? "" : "nothing to tap called " + words[1] + "\n";
        }
        if (command == "drag" && words.Length == 3)
        {
            return Engine.Drag(Engine.Find(words[1]), Engine.Find(words[2])) ? "" : "can't drag " + words[1] + " onto " + words[2] + "\n";
        }
        // Invariant culture makes "wait 0.5" parse the same on any locale; an unparsable number
        // falls through to the help text.
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Wait(seconds);
            return "";
        }
        if (command == "show")
        {
            return Engine.Show();
        }
        return "commands: click NAME, drag NAME TARGET, wait SECONDS, show\n";
    }

    public static void Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Do(line));
        }
    }
}
