/*
 * The player: Unity's part and no more. It registers the scenes, loads the first one (or --scene NAME),
 * sets the data folders (--data DIR) and the camera (--camera), and runs the frames in real time, about
 * 30 a second. Commands typed on standard input (or piped from a file) run on the main thread between
 * frames, one a frame: show, click, type, choose, key, wait, scan, photo, quit (see README "Player
 * commands"). End of input, quit or the game's Application.Quit ends the run; the scene is then torn down
 * as Unity does on quit (OnDisable, OnDestroy). The engine prints the game's logs and exceptions to stderr.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Two threads share the state below: a background reader thread only fills the queue and sets the
/// end flag, and the main thread runs every frame and command, so all game code runs on the main
/// thread.
/// </summary>
static class Program
{
    /// <summary>
    /// Target frame length in seconds, about 33.3 ms; each frame sleeps until this much time has
    /// passed since its start.
    /// </summary>
    const double frame = 1.0 / 30;

    /// <summary>
    /// The reader thread enqueues raw lines and the main loop dequeues at most one per frame, so
    /// the queue must be safe across threads.
    /// </summary>
    static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
    /// <summary>
    /// Set only after the last line is enqueued, and the loop tries the queue before it reads this
    /// flag, so no queued command is lost at end of input.
    /// </summary>
    static volatile bool endOfInput;
    /// <summary>
    /// When input comes from a pipe or file, each command is echoed with "&gt; " so the output
    /// reads as a transcript.
    /// </summary>
    static readonly bool echo = Console.IsInputRedirected;

    public static int Main(string[] args)
    {
        string scene = Scenes.intro;
        string data = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
        // An unknown argument, or a --scene or --data with no value after it, prints the usage and
        // exits with code 2 before anything is loaded.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--scene" && i + 1 < args.Length)
            {
                scene = args[++i];
            }
            else if (args[i] == "--data" && i + 1 < args.Length)
            {
                data = Path.GetFullPath(args[++i]);
            }
            else if (args[i] == "--camera")
            {
                Host.hasCamera = true;
            }
            else
            {
                Console.Error.WriteLine("usage: player [--scene NAME] [--data DIR] [--camera]");
                return 2;
            }
        }

        // The scene builders are registered before LoadScene below, which looks the scene up by
        // name.
        Host.SetDataFolder(data);
        Scenes.register();
        // ReadLine blocks, so the thread is a background one and cannot keep the process alive
        // once Main returns.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Enqueue(line);
            }
            endOfInput = true;
        });
        reader.IsBackground = true;
        reader.Start();

        SceneManager.LoadScene(scene);
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, resume = 0;
        while (!Host.quitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            // Tick gets the real time since the previous tick: about 0.033 when on schedule, more
            // after a slow frame or command.
            Host.Tick((float)(now - last));
            last = now;
            // resume is the time a wait ends; until then the frames keep running and commands stay
            // queued. For example, "wait 2" at now = 5 sets resume = 7, and the next command runs
            // on the first frame at or after 7.
            if (now >= resume)
            {
                if (commands.TryDequeue(out string line))
                {
                    if (!run(line.Trim(), now, ref resume))
                    {
                        break;
                    }
                }
                else if (endOfInput)
                {
                    break;
                }
            }
            // The sleep counts from the frame's start, so time spent in Tick and the command
            // shortens it: a 10 ms frame sleeps about 23 ms, and an overrun gives zero or less, so
            // the next frame starts at once.
            int sleep = (int)((last + frame - clock.Elapsed.TotalSeconds) * 1000);
            if (sleep > 0)
            {
                Thread.Sleep(sleep);
            }
        }
        // Reached on each exit: quit, end of input, or the game asking to quit.
        Host.Reset();
        return 0;
    }

    // Runs one command; false ends the run.
    static bool run(string line, double now, ref double resume)
    {
        // Blank lines and "#" lines are skipped without echo, though they still use up that
        // frame's one turn.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        if (echo)
        {
            Console.WriteLine("> " + line);
        }
        // The command is the text up to the first space; the rest is trimmed, so extra spaces
        // before the argument do no harm.
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        // Any exception (a bad number for wait, a missing file for photo, or one thrown by game
        // code) is printed to stderr and the run goes on.
        try
        {
            switch (cmd)
            {
                case "show":
                    show();
                    break;
                case "click":
                    withObject(rest, go => NGUIHost.Click(go), "can't be clicked (hidden or disabled)");
                    break;
                case "type":
                    {
                        // The text is split off first, so rest holds only the path; the lambda
                        // captures the text.
                        string text = split(ref rest);
                        withObject(rest, go => NGUIHost.Type(go, text), "can't be typed into (hidden, or no input)");
                    }
                    break;
                case "choose":
                    {
                        string item = split(ref rest);
                        withObject(rest, go => NGUIHost.Choose(go, item), "can't choose " + item + " (hidden, no list or no such item)");
                    }
                    break;
                case "key":
                    // Key names are matched ignoring case, so "key return" and "key Return" both
                    // give KeyCode.Return.
                    if (Enum.TryParse(rest, true, out KeyCode key))
                    {
                        Host.PressKey(key);
                    }
                    else
                    {
                        Console.WriteLine("no key " + rest);
                    }
                    break;
                case "wait":
                    // Invariant culture makes "0.5" a half second whatever the machine's locale;
                    // zero or a negative value leaves resume at or before now, so there is no
                    // pause.
                    resume = now + double.Parse(rest, CultureInfo.InvariantCulture);
                    break;
                case "scan":
                    QRCodeDecodeController.Scan(rest);
                    break;
                case "photo":
                    QRCodeDecodeController.Photo(File.ReadAllBytes(rest));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: show | click PATH | type PATH TEXT | choose PATH ITEM | key NAME | wait SECONDS | scan TEXT | photo FILE | quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(cmd + ": " + e);
        }
        return true;
    }

    // "PATH TEXT": the path is the first word, or a quoted path; the text is the rest. Returns the text.
    static string split(ref string rest)
    {
        // A quoted path ends at its closing quote, otherwise at the first space. For example, "\"A
        // B/C\" hi" gives the path A B/C and the text hi, and "A/B hi there" gives A/B and "hi
        // there".
        int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
        // With no separator the whole of rest is the path and the text is empty; an unclosed quote
        // also lands here and is trimmed off.
        if (end < 0)
        {
            rest = rest.Trim('"');
            return "";
        }
        string text = rest.Substring(end + 1).Trim();
        rest = rest.Substring(0, end).Trim('"');
        return text;
    }

    static void withObject(string path, Func<GameObject, bool> action, string refusal)
    {
        // click does not go through split, so a quoted path is unquoted here.
        path = path.Trim('"');
        GameObject go = find(path);
        if (go == null)
        {
            Console.WriteLine("no object " + path);
        }
        else if (!action(go))
        {
            Console.WriteLine(path + " " + refusal);
        }
    }

    // ---------------------------------------------------------------- the screen

    // The paths shown leave out the containers "UI Root/" and "Download/Anchor/"; a name used by several
    // siblings gets "#2", "#3"... from its second use.
    static readonly string[] containers = { "UI Root/", "Download/Anchor/" };
    /// <summary>
    /// Matches the characters 0–8 and 11–31, so tab and line feed are kept.
    /// </summary>
    static readonly Regex control = new Regex("[\\x00-\\x08\\x0b-\\x1f]");

    static void show()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in Host.Roots())
        {
            walk(root.transform, root.name, lines);
        }
        Host.RunOnGUI();
        foreach (string text in Host.guiText)
        {
            lines.Add("gui: " + text);
        }
        Console.WriteLine("--- screen ---");
        foreach (string l in lines)
        {
            Console.WriteLine(l);
        }
        Console.WriteLine("---");
    }

    // One line per object showing something; a button or toggle takes the texts of what it holds.
    static void walk(Transform t, string path, List<string> lines)
    {
        // An inactive object adds nothing, nor do any of the objects below it.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string text = describe(t.gameObject);
        bool button = clickable(t.gameObject);
        // A plain object gets a line only if it shows text, and its children are walked with their
        // own paths.
        if (!button && !t.TryGetComponent(out UIToggle _))
        {
            if (text != null)
            {
                lines.Add(shown(path) + ": " + text);
            }
            foreach (KeyValuePair<Transform, string> c in children(t, path))
            {
                walk(c.Key, c.Value, lines);
            }
            return;
        }
        // The button's line is reserved before gather runs, so it comes before the lines of any
        // button nested inside it, and it is filled in once its texts are known. A button whose
        // label reads OK prints "…/Btn: OK  (button)"; a toggle with no click handler gets no
        // "(button)".
        int at = lines.Count;
        lines.Add(null);
        List<string> texts = new List<string>();
        if (text != null)
        {
            texts.Add(text);
        }
        gather(t, path, texts, lines);
        if (button)
        {
            texts.Add("(button)");
        }
        lines[at] = shown(path) + ": " + string.Join("  ", texts);
    }

    /// <summary>
    /// Descends through a button's non-clickable children and collects each distinct text once; a
    /// nested button or toggle is walked on its own and gets its own line.
    /// </summary>
    static void gather(Transform t, string path, List<string> texts, List<string> lines)
    {
        foreach (KeyValuePair<Transform, string> c in children(t, path))
        {
            if (!c.Key.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (clickable(c.Key.gameObject) || c.Key.TryGetComponent(out UIToggle _))
            {
                walk(c.Key, c.Value, lines);
                continue;
            }
            string text = describe(c.Key.gameObject);
            if (text != null && !texts.Contains(text))
            {
                texts.Add(text);
            }
            gather(c.Key, c.Value, texts, lines);
        }
    }

    // What the object shows, without the control characters a label may hold (Unity draws none).
    static string describe(GameObject go)
    {
        string text = NGUIHost.Describe(go);
        text = text == null ? null : control.Replace(text, "");
        return string.IsNullOrEmpty(text) ? null : text;
    }

    static List<KeyValuePair<Transform, string>> children(Transform t, string path)
    {
        List<KeyValuePair<Transform, string>> list = new List<KeyValuePair<Transform, string>>();
        // Counts each name in child order: children A, B, A get the paths A, B and A#2, which
        // child() turns back into the second A.
        Dictionary<string, int> uses = new Dictionary<string, int>();
        foreach (Transform c in t)
        {
            uses.TryGetValue(c.name, out int n);
            uses[c.name] = ++n;
            list.Add(new KeyValuePair<Transform, string>(c, path + "/" + c.name + (n > 1 ? "#" + n : "")));
        }
        return list;
    }

    /// <summary>
    /// Only the first matching container is removed: "UI Root/LoginPanel/Window" shows as
    /// "LoginPanel/Window", and "Download/Anchor/DownloadPanel" as "DownloadPanel".
    /// </summary>
    static string shown(string path)
    {
        foreach (string c in containers)
        {
            if (path.StartsWith(c))
            {
                return path.Substring(c.Length);
            }
        }
        return path;
    }

    // Something a click does something to: a click listener or an OnClick method of the game's.
    static bool clickable(GameObject go)
    {
        // One disabled collider makes the object unclickable, even when it has a click listener.
        foreach (Collider c in go.GetComponents<Collider>())
        {
            if (!c.enabled)
            {
                return false;
            }
        }
        foreach (UIEventListener l in go.GetComponents<UIEventListener>())
        {
            if (l.onClick != null)
            {
                return true;
            }
        }
        // Components from NGUIHost's assembly are skipped, so only a game script with a
        // parameterless OnClick, public or not, counts.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb.GetType().Assembly != typeof(NGUIHost).Assembly && mb.GetType().GetMethod("OnClick",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return true;
            }
        }
        return false;
    }

    // A shown path back to its object (looking only: GameObject.Find would make a missing one).
    static GameObject find(string path)
    {
        // Tries the path as typed, then with each container put back in front of it, because
        // shown() removed them; the first object that resolves wins. An empty path returns null.
        foreach (string prefix in new[] { "", containers[0], containers[1] })
        {
            string[] parts = (prefix + path).Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (GameObject root in Host.Roots())
            {
                // Several roots may share a name, so each one is tried until the whole path
                // resolves.
                if (root.name == parts[0])
                {
                    Transform t = root.transform;
                    for (int i = 1; i < parts.Length && t != null; i++)
                    {
                        t = child(t, parts[i]);
                    }
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
        }
        return null;
    }

    static Transform child(Transform t, string part)
    {
        int n = 1;
        // A numeric "#n" suffix picks the nth child of that name; hash > 0 keeps a name that
        // starts with "#" whole, and a non-numeric suffix stays part of the name.
        int hash = part.LastIndexOf('#');
        if (hash > 0 && int.TryParse(part.Substring(hash + 1), out int nth))
        {
            part = part.Substring(0, hash);
            n = nth;
        }
        foreach (Transform c in t)
        {
            // Only children with the matching name count down n; "#0" or a negative number never
            // reaches zero, so nothing is found.
            if (c.name == part && --n == 0)
            {
                return c;
            }
        }
        return null;
    }
}
