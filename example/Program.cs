// The host's part in place of Unity: plays the trial level on the stand-in engine from typed keys,
// one command a line, and prints what a player would see and hear after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

internal static class Program
{
    private static readonly HashSet<string> Keys = new HashSet<string> { "up", "down", "left", "right", "z", "x", "c", "m", "v", "space" };

    private static void Main()
    {
        Engine.Scenes[TrialScene.Name] = TrialScene.Build;
        Engine.Reset();
        Engine.LoadScene(TrialScene.Name);
        Console.WriteLine("trial level: KEY[+KEY...] [STEPS] holds keys (up, down, left, right, z, x, c, m, v, space), wait STEPS, click PANEL.BUTTON");
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Execute(line.Trim());
                Show();
            }
        }
    }

    private static void Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int steps = 1;
        bool counted = words.Length == 1 || (words.Length == 2 && int.TryParse(words[1], out steps) && steps > 0);
        string[] keys = words[0].Split('+');
        if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out steps) && steps > 0)
        {
            Engine.Run(steps);
        }
        else if (words[0] == "click" && words.Length == 2)
        {
            Click(words[1]);
        }
        else if (counted && keys.All(Keys.Contains))
        {
            foreach (string key in keys)
            {
                Engine.Press(key);
            }
            Engine.Run(steps);
            foreach (string key in keys)
            {
                Engine.Release(key);
            }
        }
        else
        {
            Console.WriteLine($"not understood: {command} (KEY[+KEY...] [STEPS], wait STEPS, click PANEL.BUTTON)");
        }
    }

    /// <summary>What a panel's button does in Unity, then a frame; only while its panel is shown.</summary>
    private static void Click(string button)
    {
        string[] parts = button.Split('.');
        MonoBehaviour script = null;
        GameObject panel = null;
        if (parts.Length == 2 && parts[0] == "PanelPause")
        {
            var pause = Find<PanelPauseScript>();
            (script, panel) = (pause, pause?.PanelPause);
        }
        else if (parts.Length == 2 && parts[0] == "PanelSave")
        {
            var save = Find<PanelSaveScript>();
            (script, panel) = (save, save?.PanelSave);
        }
        string[] buttons = { "ContinueButton", "ToMainMenu", "ExitGameButton", "SaveButton" };
        var method = script == null || !buttons.Contains(parts[1]) ? null : script.GetType().GetMethod(parts[1]);
        if (method == null || !panel.activeSelf)
        {
            Console.WriteLine(method == null ? $"no such button: {button}" : $"{parts[0]} is not shown");
            return;
        }
        method.Invoke(script, null);
        Engine.Run(1);
    }

    private static string Number(float value) => (Math.Round(value, 2) + 0).ToString("0.##", CultureInfo.InvariantCulture);

    private static T Find<T>() where T : Component =>
        Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Each active object, a line each, then the events of those frames.</summary>
    private static void Show()
    {
        Console.WriteLine($"== frame {Engine.Frame}, {Number(UnityEngine.Time.time)} s ==");
        foreach (GameObject go in Engine.Objects.Where(o => o.activeSelf))
        {
            var line = new List<string> { $"{go.name} ({Number(go.transform.position.x)}, {Number(go.transform.position.y)})" };
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                line.Add($"text \"{text.text}\"");
            }
            Image image = go.GetComponent<Image>();
            if (image != null)
            {
                line.Add($"fill {Number(image.fillAmount)}");
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && !sprite.color.Equals(Color.white))
            {
                line.Add($"colour {sprite.color}");
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && (animator.SetBools.Any() || animator.Triggers.Count > 0))
            {
                line.Add("animator " + string.Join(", ", animator.SetBools.Concat(animator.Triggers)));
            }
            Console.WriteLine("  " + string.Join("  ", line));
        }
        foreach (string e in Engine.TakeEvents())
        {
            Console.WriteLine("  > " + e);
        }
    }
}
