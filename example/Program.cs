// The example that plays Unity's part: it builds a scene, runs its frames and turns typed lines into
// the clicks and keys a player gives, then prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

    /// <summary>
    /// Exit code 1, with the known scene names on stderr, when the scene named by the first
    /// argument (free_form by default) fails to load; 0 at end of input or on "quit".
    /// </summary>
    public static int Main(string[] args) {
        string scene = args.Length > 0 ? args[0] : "free_form";
        if (!Scenes.Load(scene)) {
            Console.Error.WriteLine("scenes: " + string.Join(", ", Scenes.Names));
            return 1;
        }
        // A tenth of a second of frames runs before every print.
        Host.Run(0.1f);
        Print();
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
            // A blank line gives no words, so command is null and the help is printed.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.FirstOrDefault();
            // wait takes an invariant number: "wait 0.5" runs half a second, while "wait 0,5"
            // prints the help.
            if (command == "shoot") Click("btnShoot");
            else if (command == "home") Click("btnHome");
            else if (command == "adfree") Click("btnAdFree");
            else if (command == "restore") Click("btnRestore");
            else if (command == "back") Host.PressKey(KeyCode.Escape);
            else if (command == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
            else {
                Console.WriteLine("commands: shoot, home, back, adfree, restore, wait S, quit");
                // Skips the frames and the print, so a line not understood leaves game time
                // unchanged.
                continue;
            }
            Host.Run(0.1f);
            Print();
        }
        return 0;
    }

    /// <summary>
    /// Find sees only active objects, so a hidden button prints "no ... here"; Button.Click ignores
    /// one that is not interactable.
    /// </summary>
    static void Click(string button) {
        GameObject obj = GameObject.Find(button);
        if (obj == null) Console.WriteLine("no " + button + " here");
        else obj.GetComponent<Button>().Click();
    }

    static string Place(Transform transform) {
        // E.g. a position of (1.5, -2) gives "(1.50, -2.00)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", transform.position.x, transform.position.y);
    }

    /// <summary>
    /// Prints only labels whose object name starts with "lbl"; an active clock adds its needle
    /// angle to the degree and the colour a shot would carry.
    /// </summary>
    static void Print() {
        foreach (Text label in Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name.StartsWith("lbl")))
            Console.WriteLine(label.gameObject.name + ": " + label.text);
        foreach (ClockController clock in Object.FindObjectsOfType<ClockController>()) {
            if (clock.IsActive)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "active clock {0} at {1}, needle {2:0}, fires {3}", clock.ActivColor,
                    Place(clock.transform), clock.GetActiveClockTransform().rotation.eulerAngles.z, clock.GetActiveColor()));
            else Console.WriteLine("clock " + clock.ActivColor + " at " + Place(clock.transform));
        }
        GameObject adFree = GameObject.Find("btnAdFree");
        if (adFree != null)
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "btnAdFree interactable {0}, scale {1:0.00}", adFree.GetComponent<Button>().interactable, adFree.transform.localScale.x));
        Console.WriteLine("--");
    }
}
