// The start: builds the scenes, then reads commands from standard input, each followed by one frame.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Add();
        Runner.Start();
        string line;
        // Stops at end of input, on a line reading quit, or once Application.Quit has set
        // Runner.Quit.
        while (!Runner.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
        // Writes preferences still held only in memory to PlayerPrefs.txt before the process ends.
        PlayerPrefs.Save();
    }

    /// <summary>click NAME, key KEY, slide NAME VALUE, wait SECONDS, screen W H or show.</summary>
    public static void Do(string command)
    {
        var words = command.Trim().Split(' ');
        // The text after the first word, so a name with spaces stays whole for click and key;
        // slide and screen instead read words[1] and words[2].
        var rest = command.Trim().Substring(words[0].Length).Trim();
        Runner.Safe(() =>
        {
            switch (words[0])
            {
                case "click":
                    // Find skips objects that are not active in the hierarchy, so a button on a
                    // hidden panel is reported as missing.
                    var button = GameObject.Find(rest)?.GetComponent<Button>();
                    if (button == null) Console.WriteLine("no active button " + rest);
                    else button.onClick.Invoke();
                    break;
                case "key":
                    // Case is ignored, so "key escape" presses KeyCode.Escape.
                    Runner.Press(Enum.Parse<KeyCode>(rest, true));
                    break;
                case "slide":
                    var slider = GameObject.Find(words[1])?.GetComponent<Slider>();
                    if (slider == null) Console.WriteLine("no active slider " + words[1]);
                    else slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "wait":
                    Runner.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    break;
                case "show":
                    Console.Write(Runner.Print());
                    break;
                default:
                    Console.WriteLine("unknown command " + command);
                    break;
            }
        });
        Runner.Frame();
    }
}
