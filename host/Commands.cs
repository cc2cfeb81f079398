// The host's commands, one a line: keys, touches, clicks, waiting and messages, as a player or the
// engine would give them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
    public const string Usage = "press|hold|release KEY, touch X Y, swipe X1 Y1 X2 Y2 [FINGERS], click OBJECT, wait SECONDS, send OBJECT MESSAGE [VALUE], quit";

    /// <summary>Runs one command; false when it asks to quit.</summary>
    public static bool Run(string line)
    {
        // Only spaces separate words; runs of spaces give no empty words, but a tab stays inside a
        // word.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                // The key is down for one frame and up the next, so a script sees GetKeyDown on
                // the first frame and GetKeyUp on the second; hold and release split these steps
                // to keep a key down longer.
                case "press": var key = Key(rest); Input.Press(key); Frames(1); Input.Release(key); Frames(1); break;
                case "hold": Input.Press(Key(rest)); Frames(1); break;
                case "release": Input.Release(Key(rest)); Frames(1); break;
                // A touch is a swipe whose end equals its start, so the move loop is skipped and
                // it takes two frames: Began, then Ended.
                case "touch": Swipe(Number(words, 1), Number(words, 2), Number(words, 1), Number(words, 2), 1); break;
                // The optional sixth word sets the finger count; the cast cuts a fractional value
                // toward zero.
                case "swipe": Swipe(Number(words, 1), Number(words, 2), Number(words, 3), Number(words, 4), words.Length > 5 ? (int)Number(words, 5) : 1); break;
                case "click": Click(rest); break;
                // Seconds become whole frames at FrameTime: 0.5 / (1/60) = 30 frames, while
                // anything under half a frame rounds to 0 and no frame runs.
                case "wait": Frames((int)Math.Round(Number(words, 1) / Engine.FrameTime)); break;
                case "send": Send(words); break;
                case "quit": return false;
                default: Error($"unknown command '{words[0]}'; commands: {Usage}"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Reached when a number does not parse, a needed word is missing, or Enum.Parse knows
            // no such key name; the command is dropped and the loop goes on.
            Error($"bad command '{line}': {Usage}");
        }
        return true;
    }

    static void Error(string message) => Debug.Log("error: " + message);
    static float Number(string[] words, int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    static void Frames(int count)
    {
        // Stops early once the game has asked to quit, so a long wait runs no frames past that
        // point.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    // The fingers go down at the start point, move there over ten frames, and lift at the end point.
    static void Swipe(float x1, float y1, float x2, float y2, int fingers)
    {
        const int steps = 10;
        // Each of the ten moves covers a tenth of the way: swipe 0 0 100 0 moves 10 pixels a
        // frame, and with the Began and Ended frames the gesture takes 12 frames.
        var delta = new Vector2((x2 - x1) / steps, (y2 - y1) / steps);
        // Each extra finger sits 40 pixels further right and follows the same path.
        Touches(fingers, f => new Touch { fingerId = f, phase = TouchPhase.Began, position = new Vector2(x1 + 40 * f, y1) });
        for (int s = 1; s <= steps && (x1 != x2 || y1 != y2); s++)
            Touches(fingers, f => new Touch { fingerId = f, phase = TouchPhase.Moved, position = new Vector2(x1 + 40 * f + delta.x * s, y1 + delta.y * s), deltaPosition = delta, deltaTime = Engine.FrameTime });
        Touches(fingers, f => new Touch { fingerId = f, phase = TouchPhase.Ended, position = new Vector2(x2 + 40 * f, y2) });
    }

    static void Touches(int fingers, Func<int, Touch> touch)
    {
        // Touches last one frame, since Input.Advance empties them after it, so each phase is set
        // again before its own frame.
        Input.touches = Enumerable.Range(0, fingers).Select(touch).ToArray();
        Frames(1);
    }

    static void Click(string name)
    {
        var target = GameObject.Find(name);
        // A missing object converts to false, which also keeps GetComponent from being called on
        // it.
        var element = target ? (GUIElement)target.GetComponent(typeof(GUIElement)) : null;
        if (!target) Error($"no object named '{name}'");
        else if (!element && !target.collider) Error($"'{name}' has nothing to click");
        else if (element && !element.enabled) Error($"'{name}' is hidden");
        else
        {
            // Both messages go out before the frame runs, so press and release land in the same
            // frame.
            target.SendMessage("OnMouseDown");
            target.SendMessage("OnMouseUp");
            Frames(1);
        }
    }

    // The object's name may hold spaces: the longest run of words naming an object wins.
    static void Send(string[] words)
    {
        // n is the number of words in the name, leaving at least one for the message: for "send
        // Main Camera Fade 1", "Main Camera Fade" is tried first, then "Main Camera" matches, with
        // message "Fade" and value "1".
        for (int n = words.Length - 2; n >= 1; n--)
        {
            var target = GameObject.Find(string.Join(" ", words.Skip(1).Take(n)));
            if (!target) continue;
            // Words after the message are joined into one string value; with none, null is passed.
            var value = words.Length > n + 2 ? string.Join(" ", words.Skip(n + 2)) : null;
            if (!target.SendMessage(words[n + 1], value)) Error($"'{target.name}' has no receiver for {words[n + 1]}");
            Frames(1);
            return;
        }
        Error($"no object named in '{string.Join(" ", words)}'");
    }
}
