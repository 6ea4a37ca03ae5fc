using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the scene list, loads scene 0 and runs frames with the input
/// typed on standard input, printing what a player would see and hear.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The folder is made before the first scene loads; CreateDirectory does nothing if the
        // folder already exists.
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BoyAndGirl");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Host.Load(0);
        string line;
        // Stops at the end of input, or once a command has quit.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>One command: press, release, tap, axis, click, frames or quit.</summary>
    public static void Run(string line)
    {
        // Runs of spaces are ignored. An empty line gives no words and reaches case null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command is kept, so names with spaces work: "press Fire 1" holds
        // "Fire 1".
        string name = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "press":
                Host.Hold(name, true);
                break;
            case "release":
                Host.Hold(name, false);
                break;
            // Two frames: the first sees the press and the second the release, so both the Down
            // and the Up checks read true once.
            case "tap":
                Host.Hold(name, true);
                Host.Frame();
                Host.Hold(name, false);
                Host.Frame();
                break;
            case "axis":
                // The last word is the value and the words between are the axis name. The
                // invariant culture makes "0.5" parse the same in every locale. A value that does
                // not parse throws out of Run.
                Host.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), float.Parse(words.Last(), CultureInfo.InvariantCulture));
                break;
            case "click":
                Host.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "frames":
                // A count of zero or less runs no frame but still reports.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Host.Frame();
                Report();
                break;
            case "quit":
                Application.Quit();
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: press NAME, release NAME, tap NAME, axis NAME VALUE, click X Y, frames N, quit");
                break;
        }
    }

    /// <summary>What is on screen: the camera, each shown renderer and GUI texture, the animators and the GUI.</summary>
    static void Report()
    {
        Console.WriteLine("--- frame {0}, scene {1}, input {2}, timeScale {3}", Host.FrameCount, Application.loadedLevel,
            PlayerInputState.GetInputState(), Time.timeScale);
        if (Camera.main != null)
            Console.WriteLine("camera {0} size {1:0.00}", Camera.main.transform.position, Camera.main.orthographicSize);
        foreach (GameObject shown in Host.LiveObjects().Where(o => o.renderer != null && o.renderer.enabled))
        {
            TextMesh text = shown.GetComponent<TextMesh>();
            SpriteRenderer picture = shown.GetComponent<SpriteRenderer>();
            float turned = shown.transform.rotation.angle;
            Console.WriteLine("  {0} at {1} scale {2} {3} order {4}{5}{6}{7}", shown.name, shown.transform.position, shown.transform.localScale,
                shown.renderer.color, shown.renderer.sortingOrder, turned == 0 ? "" : string.Format(" turned {0:0}", turned),
                text == null ? "" : " \"" + text.text + "\"", picture == null ? "" : " sprite " + picture.sprite.name);
        }
        foreach (GUITexture texture in Host.LiveObjects().Select(o => o.GetComponent<GUITexture>()).Where(t => t != null && t.enabled))
            Console.WriteLine("  {0} texture inset {1}", texture.name, texture.pixelInset);
        foreach (Animator animator in Host.LiveObjects().Select(o => o.GetComponent<Animator>()).Where(a => a != null))
        {
            Console.WriteLine("  animator {0}{1}: {2}{3}", animator.name, animator.enabled ? "" : " (off)",
                string.Join(" ", animator.Bools.Select(b => b.Key + "=" + b.Value)),
                animator.Triggers.Count == 0 ? "" : " triggered " + string.Join(" ", animator.Triggers));
            // Triggers are cleared here, so each report lists only those since the one before.
            animator.Triggers.Clear();
        }
        foreach (string drawn in Host.Drawn)
            Console.WriteLine("  gui " + drawn);
    }
}
