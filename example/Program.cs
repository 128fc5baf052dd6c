// The host's part: Unity's player loop, in real time, with the console's keys as the game's.
using System.Diagnostics;
using UnityEngine;

// Drains all waiting keys; ReadKey(true) hides the echo and unmapped keys are dropped.
Engine.Start(Scenes.Intro, Scenes.Quiz);
var clock = Stopwatch.StartNew();
var last = 0.0;
var shown = 0;
while (Engine.Running)
{
    while (Console.KeyAvailable)
    {
        KeyCode? key = Console.ReadKey(true).Key switch
        {
            ConsoleKey.LeftArrow => KeyCode.LeftArrow,
            ConsoleKey.RightArrow => KeyCode.RightArrow,
            ConsoleKey.Spacebar => KeyCode.Space,
            ConsoleKey.Escape => KeyCode.Escape,
            _ => null
        };
        if (key != null)
            Engine.Press(key.Value);
    }
    var now = clock.Elapsed.TotalSeconds;
    // Each step is real time since the last frame, so game time tracks the clock.
    Engine.Frame((float)(now - last));
    last = now;
    if ((int)now > shown)
    {
        shown = (int)now;
        // Bars is null before the visualizer's Start and the pattern skips it; heights cap at 9,
        // one digit per bar.
        if (Scenes.Visualizer != null && Scenes.Bars() is MeshRenderer[] bars)
            Console.WriteLine("bars: " + string.Concat(bars.Select(bar => (int)Math.Min(9, bar.transform.localScale.y))));
    }
    Thread.Sleep(15);
}
