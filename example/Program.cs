// The example program does the host's part: it starts the ad service stand-in, registers the
// scenes, loads MenuScene and reads commands, one a line, from standard input.
using System;
using System.Globalization;
using StandIn;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Starts the ad service first because its base address is handed to the menu scene's builder.
    /// It then loads MenuScene and handles one command per input line until input ends or a quit is
    /// seen.
    /// </summary>
    public static void Main()
    {
        Scenes.Register(AdService.Start());
        Engine.Load("MenuScene");
        string line;
        // The engine's events are checked before each line is read, so a "quit" event ends the
        // loop just as a quit command does.
        while ((line = Console.ReadLine()) != null && !Engine.Events.Contains("quit"))
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            // The object is looked up from the second word for every command, so it is null for
            // one-word commands. When the name matches nothing, the object commands print "no
            // object".
            GameObject go = w.Length > 1 ? Engine.Find(w[1]) : null;
            switch (w[0])
            {
                // Seconds are parsed with the invariant culture, so "0.5" reads the same in any
                // locale. A missing or unparsable argument throws and ends the program.
                case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "key": Engine.Press(Enum.Parse<KeyCode>(w[1])); break;
                case "keyup": Engine.Release(Enum.Parse<KeyCode>(w[1])); break;
                case "load": Engine.Load(w[1]); break;
                case "dump": Console.Write(Engine.Dump()); break;
                case "press":
                case "release":
                case "tap":
                case "send":
                case "put":
                    if (go == null) Console.WriteLine("no object " + w[1]);
                    else if (w[0] == "put") go.transform.position = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
                    else if (w[0] == "send") go.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : w[3]);
                    else
                    {
                        // Example: "tap btnPlay" sends OnPress true, then OnPress false, then
                        // OnClick. "press" sends only the first of these and "release" only the
                        // second.
                        if (w[0] != "release") go.SendMessage("OnPress", true);
                        if (w[0] != "press") go.SendMessage("OnPress", false);
                        if (w[0] == "tap") go.SendMessage("OnClick");
                    }
                    break;
                default: Console.WriteLine("commands: wait S, key K, keyup K, press OBJ, release OBJ, tap OBJ, send OBJ M [V], put OBJ X Y, load SCENE, dump, quit"); break;
            }
        }
        // Runs once the loop ends, after either input runs out or a quit.
        AdService.Stop();
    }
}
