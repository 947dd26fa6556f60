// The start program: boots the game through the engine's stand-in, then takes one typed command a
// line from standard input and prints the screen as text after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        Levels.Boot();
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    // Carries out one command and returns the screen after it.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "click":
                GameObject target = GameObject.Find(words[1]);
                if (target) Engine.Click(target);
                Engine.Frame(FrameTime);
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "touch":
                Engine.TouchScreen(new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "screen":
                Screen.width = (int)Number(words[1]);
                Screen.height = (int)Number(words[2]);
                break;
            default:
                return "commands: wait S, click NAME, key space, touch X Y, screen W H\n";
        }
        return Show();
    }

    // The level, the camera's size and each drawn sprite: name, sprite, position, colour where not
    // white (renderer times material, clamped as drawn), sorting order where not 0.
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("== " + Application.loadedLevelName + ", camera size " + Text(Camera.main.orthographicSize));
        foreach (SpriteRenderer drawn in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            if (!drawn.enabled) continue;
            Vector3 at = drawn.transform.position;
            screen.Append("  " + drawn.gameObject.name + " " + drawn.sprite.name + " (" + Text(at.x) + ", " + Text(at.y) + ")");
            Color a = drawn.color, b = drawn.material.color;
            float[] colour = { a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a };
            colour = colour.Select(c => Math.Clamp(c, 0, 1)).ToArray();
            if (colour.Any(c => c != 1)) screen.Append(" colour " + string.Join(" ", colour.Select(Text)));
            if (drawn.sortingOrder != 0) screen.Append(" order " + drawn.sortingOrder);
            screen.AppendLine();
        }
        return screen.ToString();
    }

    static string Text(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
