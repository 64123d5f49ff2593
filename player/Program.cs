// The player: the Unity player's part and no more. It builds a scene (MainMenu when none is named),
// then runs the commands of standard input, one a line, and quits at the end of input. PlayerPrefs
// last between runs in the file named by PLAYERPREFS, playerprefs.txt in the working folder if unset.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Host.PrefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
Host.Reset();
Host.Load(args.Length > 0 ? args[0] : "MainMenu");
for (string line; !Host.QuitAsked && (line = Console.ReadLine()) != null;)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    if (w.Length == 0 || w[0].StartsWith("#")) continue;
    float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
    try
    {
        switch (w[0])
        {
            case "wait": Host.Run(F(1)); break;
            case "click": Host.Click(F(1), F(2)); break;
            case "hover": Host.Hover(F(1), F(2)); break;
            case "touch": Host.Touch(F(1), F(2), TouchPhase.Began); break;
            case "drag": Host.Touch(F(1), F(2), TouchPhase.Moved); break;
            case "key": Host.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "mouse": Host.Mouse(F(1), F(2)); break;
            case "send": GameObject.Find(string.Join(" ", w[1..^1])).SendMessage(w[^1]); break;
            case "screen":
                Camera cam = Camera.main;
                Console.WriteLine($"scene {Host.Scene} time {Time.time:0.00} timescale {Time.timeScale} volume {AudioListener.volume} " +
                    (cam ? $"fov {cam.fieldOfView:0.0} camera {cam.transform.position} facing {cam.transform.eulerAngles}" : "camera none"));
                foreach (Drawn d in Host.Drawn) Console.WriteLine(d);
                break;
            case "objects":
                foreach (GameObject o in Host.Active()) Console.WriteLine($"{o.name} [{o.tag}] {o.transform.position}");
                break;
            default: Console.WriteLine("[player] unknown command: " + line); break;
        }
    }
    catch (Exception e) { Console.WriteLine("[player] " + line + ": " + e.Message); }
}
PlayerPrefs.Save();
