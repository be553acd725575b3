// Example start of the game: does the engine's part on the stand-in in stubs/UnityEngine. It builds
// scene 0, runs frames of 0.05 s and plays the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per frame, so twenty frames make a second; TryFrames divides a duration by it.
    /// </summary>
    public const float FrameTime = 0.05f;
    /// <summary>
    /// The last line printed for each display. Print compares against these so that only changes
    /// are printed, and Begin resets them to null so the first frame of a fresh scene prints all
    /// three.
    /// </summary>
    static string tutorialShown, bubbleShown, labelsShown;

    public static void Main()
    {
        Begin();
        string line;
        // Play ends at the end of input or once a script calls Application.Quit.
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Loads scene 0 afresh, at the end of a frame.
    /// </summary>
    public static void Begin()
    {
        SceneManager.Register(0, Scene0.Build);
        SceneManager.LoadScene(0);
        Input.Horizontal = 0;
        tutorialShown = bubbleShown = labelsShown = null;
        // LoadScene only marks the scene as pending, so this frame builds it at its end and wakes
        // its scripts. Without it, the lookups in Run would find no objects.
        Frames(1);
    }

    /// <summary>
    /// Plays one command, then prints the stage, the bear and the camera.
    /// </summary>
    public static void Run(string line)
    {
        // Splits off the command word. For example, "hold Left 1.5" gives words ["hold", "Left
        // 1.5"] and hold ["Left", "1.5"].
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var hold = rest.Split(' ');
        int frames;
        if (words[0] == "click")
        {
            var target = GameObject.Find(rest);
            if (target == null)
            {
                Console.WriteLine("no object named " + rest);
                return;
            }
            Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
            // Press and release go in separate frames because RunFrame clears both flags at its
            // end. Scripts see the button go down in one frame and up in the next.
            Input.MouseDown = true;
            Frames(1);
            Input.MouseUp = true;
            Frames(1);
        }
        else if (words[0] == "start")
        {
            // This runs between frames, so no time passes. Going through EngineLoop.Run means an
            // exception is printed rather than ending play.
            EngineLoop.Run(() => GameObject.FindObjectOfType<StartRoutineButton>().StartRoutine());
        }
        else if (words[0] == "key" && Enum.TryParse(rest, out KeyCode key))
        {
            // The engine loop clears KeysDown after each frame, so the key counts as pressed for
            // exactly one frame.
            Input.KeysDown.Add(key);
            Frames(1);
        }
        else if (words[0] == "hold" && hold.Length == 2 && (hold[0] == "Left" || hold[0] == "Right") && TryFrames(hold[1], out frames))
        {
            Input.Horizontal = hold[0] == "Left" ? -1 : 1;
            Frames(frames);
            Input.Horizontal = 0;
        }
        else if (words[0] == "wait" && TryFrames(rest, out frames))
        {
            Frames(frames);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        var routine = GameObject.FindObjectOfType<BearRoutineManager>();
        var bear = GameObject.FindObjectOfType<BearController>();
        var camera = Camera.main;
        Console.WriteLine(At() + "stage " + routine.CurrentStage + ", bear " + bear.transform.position + " " + bear.CurrentState
            + ", camera " + camera.transform.position + " size " + camera.orthographicSize.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The number of frames in a time given in seconds.
    /// </summary>
    static bool TryFrames(string seconds, out int frames)
    {
        bool parsed = float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float time) && time >= 0;
        // For example, "1.5" gives 1.5 / 0.05 = 30 frames, and "0.02" rounds 0.4 down to 0 frames.
        // Negative or unparsable text returns false, which makes the caller report an unknown
        // command.
        frames = parsed ? (int)Math.Round(time / FrameTime) : 0;
        return parsed;
    }

    static void Frames(int count)
    {
        // Stops early if a script quits during the run.
        for (int i = 0; i < count && !Application.HasQuit; i++)
        {
            EngineLoop.RunFrame(FrameTime);
            Show();
        }
    }

    /// <summary>
    /// Prints each of the tutorial panel, the speech bubble and the labels that changed in this frame.
    /// </summary>
    static void Show()
    {
        var tutorial = GameObject.FindObjectOfType<TutText>();
        if (tutorial != null)
        {
            // Joins the lines of the panel into one printed line, dropping empty ones.
            var text = string.Join(" ", tutorial.text.text.Split('\n', StringSplitOptions.RemoveEmptyEntries));
            Print(ref tutorialShown, "tutorial: " + (tutorial.text.gameObject.activeSelf ? text : "(hidden)"));
        }
        var bubble = GameObject.FindObjectOfType<SpeechBubble>();
        if (bubble != null)
        {
            var text = bubble.GetComponentInChildren<Text>();
            Print(ref bubbleShown, "bubble: " + (text.enabled ? text.text : "(hidden)"));
        }
        var game = GameObject.FindObjectOfType<GameManager>();
        if (game != null)
        {
            Print(ref labelsShown, "labels: willingness " + game.wText.text + ", frustration " + game.fText.text);
        }
    }

    static void Print(ref string shown, string now)
    {
        // Strings compare by value here, so text that is rebuilt but unchanged is not printed
        // again.
        if (now != shown)
        {
            shown = now;
            Console.WriteLine(At() + now);
        }
    }

    static string At()
    {
        // Game time to two decimals, so after three frames the prefix reads "[0.15] ".
        return "[" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + "] ";
    }
}
