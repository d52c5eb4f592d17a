// The start: does the engine player's part for the game's scripts on the engine stand-in. It
// registers the menu (scene 0) and the level (scenes 1 to 12), loads the menu, then runs the
// commands read from standard input until quit or the end of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

PlayerPrefs.Open("playerprefs.txt");
Scenes.Register();
Engine.LoadScene(0);
Engine.Frame();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Engine.Run(Number(1));
                break;
            case "click":
                // Pixels from the top left; the engine counts input from the bottom left.
                Input.Press(Number(1), Screen.height - Number(2));
                Engine.Frame();
                Input.Release();
                Engine.Frame();
                // One frame more, so that the screen shows what the click led to.
                Engine.Frame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "aim":
                if (!Scenes.Aim(string.Join(" ", words.Skip(1)))) Console.WriteLine("nothing named so");
                break;
            case "screen":
                foreach (var entry in GUI.record) Console.WriteLine(entry);
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("commands: wait <seconds>, click <x> <y>, key <Escape|Space>, aim <name>, screen, quit");
    }
}
PlayerPrefs.Save();
