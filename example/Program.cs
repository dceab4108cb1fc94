// The start: the host's part. It loads the main menu, then turns each typed line into a player's input and runs one step of the player loop.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// PlayerLoop.step builds a loaded scene through this, so it must be set before the first step.
PlayerLoop.buildScene = Scenes.build;
SceneManager.LoadScene(0);
// The first step builds scene 0 at its end, and the second gives its behaviours Awake, OnEnable
// and Start.
PlayerLoop.step();
PlayerLoop.step();

string line;
while (!PlayerLoop.ended && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    var rest = words.Length > 1 ? words[1] : null;
    try
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "wait":
                // This runs one step short, because the step after the switch makes up the last
                // one: "wait 1" runs 49 here plus 1, so 50 steps of 0.02 s whatever Time.timeScale
                // is.
                for (int i = 1; i < float.Parse(rest, CultureInfo.InvariantCulture) / PlayerLoop.stepTime; i++)
                {
                    PlayerLoop.step();
                }
                break;
            case "key":
                // keysDown is cleared at the end of the next step, so the key is down for that
                // step only.
                PlayerLoop.keysDown.Add(Enum.Parse<KeyCode>(rest));
                break;
            case "tap":
                if (!MNPopup.tap(rest))
                {
                    Console.WriteLine("No dialog has " + rest);
                }
                break;
            case "move":
                var at = Array.ConvertAll(rest.Split(' '), s => float.Parse(s, CultureInfo.InvariantCulture));
                GameObject.Find("Player")?.transform.position = new Vector3(at[0], at[1], at[2]);
                break;
            default:
                var target = GameObject.Find(words[0]);
                var call = (rest ?? "").Split(' ', 2);
                var arg = call.Length > 1 ? call[1] : null;
                if (target == null)
                {
                    Console.WriteLine("No object " + words[0]);
                }
                else
                {
                    // The argument is tried as bool, then int, then invariant float, else kept as
                    // text, so "true", "3", "2.5" and "abc" each give a different type; with no
                    // argument it is null and nothing is passed.
                    target.SendMessage(call[0], bool.TryParse(arg, out var b) ? b : int.TryParse(arg, out var n) ? n
                        : float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : arg);
                }
                break;
        }
    }
    catch (Exception e)
    {
        // Bad numbers, unknown keys and missing arguments land here, and the step below still
        // runs.
        Console.WriteLine("Cannot read " + line + ": " + e.Message);
    }
    PlayerLoop.step();
}

if (!PlayerLoop.ended)
{
    Application.Quit();
}
