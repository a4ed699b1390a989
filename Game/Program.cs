// The start: does the Unity player's part for the scripts. It builds the scenes (Scenes.cs), runs
// frames and takes typed commands, one a line on standard input; it holds no game logic.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs each line as a command until standard input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
        // Unity writes the PlayerPrefs on quit.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        // Scene 0 is CI, and Play waits 2.1 s after this so that it is in Main.
        Player.Launch(0);
    }

    // Each command but wait, show and prefs is followed by one frame.
    public static void Command(string line)
    {
        // The line is split on single spaces, so a doubled space gives an empty word: "send
        // GameEngine X" finds no object and ends in the catch below.
        string[] words = line.Trim().Split(' ');
        try
        {
            switch (words[0])
            {
                case "wait":
                    Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "tap":
                    Input.PressMouse();
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "send":
                    GameObject target = GameObject.Find(words[1]);
                    // Type.GetMethod without binding flags finds public methods only, so a private
                    // method is refused here even though SendMessage would reach it. A name that
                    // no behaviour has throws into the catch and never reaches SendMessage's error
                    // report.
                    if (target.GetComponents<MonoBehaviour>().All(b => b.GetType().GetMethod(words[2]) == null))
                        throw new ArgumentException();
                    target.SendMessage(words[2]);
                    break;
                case "hit":
                    // The target gets the Collider2D of the first active object with that tag; for
                    // example, "hit Item Player" hands Item the player's collider.
                    GameObject.Find(words[1]).SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag(words[2]).GetComponent<Collider2D>());
                    break;
                case "ad":
                    // This only sets what the next ad will report, and no frame runs.
                    Advertisement.outcome = Enum.Parse<ShowResult>(words[1]);
                    return;
                case "show":
                    // The name is the rest of the line after "show ", so "show Main Camera" finds
                    // the two-word name that words[1] would cut short.
                    foreach (GameObject g in words.Length > 1 ? new[] { GameObject.Find(line.Trim().Substring(5)) } : Player.Roots())
                        Show(g, "");
                    return;
                case "prefs":
                    foreach (var pair in PlayerPrefs.All)
                        Console.WriteLine(pair.Key + " = " + pair.Value);
                    return;
                case "":
                    return;
                default:
                    Console.WriteLine("? commands: wait S, tap, key Escape, send OBJECT METHOD, hit OBJECT TAG, ad Finished|Skipped|Failed, show [OBJECT], prefs");
                    return;
            }
            // The single frame in which a tap or key press is visible.
            Player.Frame();
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is ArgumentException || e is FormatException)
        {
            // Only these exception types are caught; any other exception goes on to the caller.
            Console.WriteLine("? " + line + ": no such active object, public method, tag or value");
        }
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object is left out along with all its children, even the active ones.
        if (!g.activeSelf)
            return;
        Vector3 at = g.transform.position;
        // Objects at the origin print no position; others print x and y to two decimal places.
        string position = at.Equals(new Vector3()) ? "" : string.Format(CultureInfo.InvariantCulture, " at ({0:0.00}, {1:0.00})", at.x, at.y);
        Console.WriteLine(indent + g.name + position + string.Concat(g.GetComponents<Component>().Select(Describe)));
        foreach (Transform child in g.transform)
            Show(child.gameObject, indent + "  ");
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text text:
                return " [Text \"" + text.text + "\"]";
            case Image image:
                return " [Image " + (image.sprite?.name ?? "-") + (image.enabled ? "" : " disabled") + "]";
            case RawImage raw:
                return " [RawImage " + (raw.texture?.name ?? "-") + "]";
            case Animator animator:
                return " [Animator" + string.Concat(animator.values.Select(v => " " + v.Key + "=" + v.Value)) + "]";
            case AudioSource audio:
                return " [AudioSource " + (audio.clip?.name ?? "-") + " playing=" + audio.isPlaying + " volume=" + audio.volume + "]";
            // Reached only by behaviours that no earlier case matched; Transform, Collider2D and
            // other components add nothing.
            case MonoBehaviour script:
                return " [" + script.GetType().Name + "]";
            default:
                return "";
        }
    }
}
