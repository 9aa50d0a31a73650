// The start: does the engine's part on the console. It registers the two scenes, loads the play scene
// and runs the frames; it reads one command a line and, after each, prints what a player would see.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The length of one frame, in seconds.</summary>
    public const float Frame = 0.05f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("PlayScene");
        Run("wait 0.1");
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Print();
        }
    }

    /// <summary>
    /// left, right, up, down (a swipe), tap, esc (the back key), wait S (S seconds of frames), and
    /// send OBJECT METHOD [N] (a button press on the active object of that name).
    /// </summary>
    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "left": Swipe(-200, 0); break;
            case "right": Swipe(200, 0); break;
            case "up": Swipe(0, 200); break;
            case "down": Swipe(0, -200); break;
            case "tap": Swipe(0, 0); break;
            case "esc":
                Engine.SetKey(KeyCode.Escape);
                Engine.Step(Frame);
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
                    Engine.Step(Frame);
                break;
            case "send":
                GameObject.Find(word[1]).SendMessage(word[2], word.Length > 3 ? int.Parse(word[3]) : null);
                Engine.Step(Frame);
                break;
            default:
                Console.WriteLine("commands: left, right, up, down, tap, esc, wait S, send OBJECT METHOD [N]");
                break;
        }
    }

    static void Swipe(float dx, float dy)
    {
        Engine.SetTouch(TouchPhase.Began, 500, 500);
        Engine.Step(Frame);
        Engine.SetTouch(TouchPhase.Ended, 500 + dx, 500 + dy);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>The stand-ins' lines, then every active text, slider, image and button.</summary>
    static void Print()
    {
        foreach (string line in Engine.printed)
            Console.WriteLine("  " + line);
        Engine.printed.Clear();
        foreach (GameObject g in Engine.objects)
        {
            if (!g.activeInHierarchy)
                continue;
            if (g.GetComponent<Text>() != null)
                Console.WriteLine("  " + g.name + ": \"" + g.GetComponent<Text>().text + "\"");
            if (g.GetComponent<Slider>() != null)
                Console.WriteLine("  " + g.name + ": slider " + g.GetComponent<Slider>().value.ToString("0.00", CultureInfo.InvariantCulture));
            if (g.GetComponent<Image>() != null && g.GetComponent<Image>().sprite != null)
                Console.WriteLine("  " + g.name + ": image " + g.GetComponent<Image>().sprite.name);
            if (g.GetComponent<Button>() != null)
                Console.WriteLine("  " + g.name + ": button");
        }
    }
}
