/*
 * Builds the scene and runs one zero-second frame so every Awake and Start has run, then reads
 * commands from standard input until it ends. "wait N" advances N seconds in 1/30-second frames,
 * and "tap" sends a public GameInitScript method name, with an optional argument, to the GameInit
 * object. Each accepted command prints the screen line again.
 */
using System;
using System.Globalization;
using UnityEngine;

// Does the engine's part: builds the scene, runs frames at 30 a second and passes taps on the HUD's buttons.
var scene = new Scene();
Engine.Frame(0);
Console.WriteLine(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "wait" && words.Length == 2
        && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0)
    {
        // The frame count rounds up: wait 0.05 gives 1.5, so frames 0 and 1 run.
        for (int frame = 0; frame < seconds * 30; frame++)
        {
            Engine.Frame(1f / 30);
        }
    }
    else if (words[0] == "tap" && words.Length is 2 or 3 && typeof(GameInitScript).GetMethod(words[1]) != null)
    {
        // The public-method check above limits taps to the HUD's public methods, because
        // SendMessage also reaches non-public ones; a third word becomes the argument.
        GameObject.Find("GameInit").SendMessage(words[1], words.Length == 3 ? words[2] : null);
    }
    else
    {
        Console.WriteLine("error: unknown command or button: " + line);
        // Skips the reprint, so a bad command prints only the error.
        continue;
    }
    Console.WriteLine(scene.Screen());
}
