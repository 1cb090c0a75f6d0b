// The engine's part that starts the game, on the stand-in engine (stubs/): it loads the menu
// (Scenes.cs), applies the command line as the menu's controls would, loads the session, presses
// Jump to play and runs frames of 1/60 s, printing the HUD once a simulated second.
// Arguments: Name=value or Name calls UIManagerMenu's public method of that name (e.g.
// SetTimer=true SetDuration=20 EnteredHeight=1,80 Calibrate); seconds=N plays N simulated seconds
// at most (60 by default); a timed session ends sooner, through its QuitManager.
using System;
using System.Globalization;
using System.Reflection;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;

float seconds = 60f;
Scenes.BuildPersistent();
GameObject menu = Scenes.BuildMenu();
foreach (string argument in args)
{
    string[] parts = argument.Split('=', 2);
    if (parts[0] == "seconds")
    {
        seconds = float.Parse(parts[1], CultureInfo.InvariantCulture);
        continue;
    }
    MethodInfo command = typeof(UIManagerMenu).GetMethod(parts[0]) ?? throw new ArgumentException("The menu has no " + parts[0]);
    ParameterInfo[] parameters = command.GetParameters();
    object value = parameters.Length == 0 ? null
        : parameters[0].ParameterType == typeof(bool) ? bool.Parse(parts[1])
        : parameters[0].ParameterType == typeof(float) ? float.Parse(parts[1], CultureInfo.InvariantCulture)
        : (object)parts[1];
    command.Invoke(Scenes.Menu, parameters.Length == 0 ? null : new[] { value });
}
SceneRunner.Step();

UnityEngine.Object.Destroy(menu);
Scenes.BuildSession();
// The headset stands still at the player's height.
Scenes.Head.transform.position = new Vector3(0f, AppManager.Instance.ActualPlayerHeight, 0f);
Input.Press("Jump");
for (int second = 1; second <= seconds && !SceneRunner.HasQuit; second++)
{
    SceneRunner.Run(1f);
    Console.WriteLine($"{second,4} s  caught {Scenes.Caught.text}  missed {Scenes.Missed.text}  mistakes {Scenes.Mistakes.text}  score {Scenes.Score.text}%  timer {Scenes.Timer.text}");
}
Console.WriteLine(SceneRunner.HasQuit ? "The session has ended." : "Stopped after " + seconds + " s.");
