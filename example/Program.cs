// The start: loads the menu and plays the levels on commands read a line at a time.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed for an unknown word, a wrong word count or an argument that does not parse.
    /// </summary>
    const string usage = "commands: wait S | key Space|UpArrow|Escape | click X Y | touch X Y | look";

    public static void Main(string[] args)
    {
        // Exactly two arguments set the size; any other count keeps 1280 × 720.
        Open(args.Length == 2 ? int.Parse(args[0]) : 1280, args.Length == 2 ? int.Parse(args[1]) : 720);
        // Host.quit is checked before each read, so the lines after a command that quits are never
        // read.
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            Command(line);
        }
    }

    public static void Open(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        // The index here is the level number: 0 is the menu and 1 is the game.
        Host.levels = new Action[] { Scenes.Menu, Scenes.Game };
        Host.Load(0);
    }

    public static void Command(string line)
    {
        // A blank line gives no words, so FirstOrDefault returns null and the usage is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        switch (words.FirstOrDefault())
        {
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                // At 60 frames a second, wait 0.1 steps 6 frames; a zero or negative wait steps
                // none.
                for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--)
                {
                    Host.Frame();
                }
                break;
            // IsDefined rejects a number such as 7, which Enum.TryParse would accept.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                // The input lasts one frame, because Host.Frame clears it afterwards.
                Input.keys.Add(key);
                Host.Frame();
                break;
            case "click" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
                Input.mouseDown = true;
                Input.mousePosition = new Vector3(x, y, 0);
                Host.Frame();
                break;
            case "touch" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
                Host.Frame();
                break;
            case "look" when words.Length == 1:
                Look();
                break;
            default:
                Console.WriteLine(usage);
                break;
        }
    }

    // Each active object with its position and what it shows, then the GUI boxes of the last frame.
    static void Look()
    {
        foreach (GameObject o in Host.scene.Where(o => o.active))
        {
            SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
            // TextMesh text wins even when it is empty, since ?? skips only null; otherwise an
            // enabled renderer's sprite name is shown, and TrimEnd drops the space left when
            // nothing is shown.
            string shown = o.GetComponent<TextMesh>()?.text ?? (renderer is { enabled: true } ? renderer.sprite?.name : null);
            Console.WriteLine($"{o.name} {o.transform.position.x:F2} {o.transform.position.y:F2} {shown}".TrimEnd());
        }
        foreach (Color box in GUI.boxes)
        {
            Console.WriteLine($"box {box.r:F2} {box.g:F2} {box.b:F2} {box.a:F2}");
        }
        Console.WriteLine();
    }
}
