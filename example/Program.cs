using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part: registers the scenes and Resources, loads "title" and runs the frames, printing
// with the game time each change in what an enabled Text shows (Debug.Log prints itself). It stops 3 s
// after a winner is shown, on Application.Quit, or after 10 minutes of game time.
Scenes.Register();
Application.Start("title");
Dictionary<string, Text> seen = new Dictionary<string, Text>();
Dictionary<string, string> shown = new Dictionary<string, string>();
float end = 600;
while (Application.Frame() && Time.time < end)
{
    foreach (string name in Scenes.Texts)
    {
        GameObject label = GameObject.Find(name);
        Text text = label ? label.GetComponent<Text>() : null;
        string now = text && text.enabled ? text.text : null;
        if (text != seen.GetValueOrDefault(name))
        {
            // A new scene's text shows from its first frame on, once its scripts have started.
            seen[name] = text;
            now = null;
        }
        if (now != null && now != shown.GetValueOrDefault(name))
        {
            Console.WriteLine($"{Time.time,7:F2}  {name}: {now}");
            if (name == "Winner Text")
            {
                end = Math.Min(end, Time.time + 3);
            }
        }
        shown[name] = now;
    }
}
