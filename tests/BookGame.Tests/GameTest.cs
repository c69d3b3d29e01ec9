// Test harness: each test gets a fresh engine, a fresh data folder, its own game server stand-in on free
// ports and the main scene as the player builds it; frames run on simulated time, sockets and HTTP in real time.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using BookGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public abstract class GameTest : IDisposable
{
    protected readonly GameServer.Server server;
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "bookgame-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest(string scene = "sxlm", bool camera = false)
    {
        Host.Reset();
        Host.SetDataFolder(Path.Combine(dir, "client"));
        Host.hasCamera = camera;
        Global.schoolType = Global.specialflag = 0;   // a fresh process: the device's settings come from PlayerPrefs
        Global.chgPanelSchList.Clear();
        Global.userData = new UserData();
        Global.matchData = new MatchData();
        server = new GameServer.Server(serverData());
        server.Start(0, 0, 0, 0);
        string http = "http://127.0.0.1:" + server.HttpPort + "/";
        Global.tcpServer = "127.0.0.1:" + server.TcpPort;
        Global.fileUrl = http;
        Global.bookUrl = http + "book/";
        Global.xluaUrl = http + "xlua/";
        Global.ftpUrl = "ftp://127.0.0.1:" + server.FtpPort + "/";
        Global.gameSettings.assetRootPath = Global.bookUrl + "AssetBundle/PC/";
        Scenes.register();
        SceneManager.LoadScene(scene);
        until(() => shown("LoginPanel"), "the login screen");
    }

    // A copy of the stand-in's seed data, so that uploads and changes stay in this test's folder.
    string serverData()
    {
        string from = Path.Combine(AppContext.BaseDirectory, "data"), to = Path.Combine(dir, "server");
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target);
        }
        return to;
    }

    // Runs frames of 0.1 s until the condition holds; fails after 15 s of real time.
    protected void until(Func<bool> done, string what = "condition")
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < 15, "timed out waiting for " + what + errors());
            Host.Tick(0.1f);
            Thread.Sleep(2);
        }
    }

    // Lets `seconds` of game time pass.
    protected void wait(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Host.Tick(0.1f);
            Thread.Sleep(1);
        }
    }

    protected static GameObject find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    // Whether a panel under "UI Root" shows its window.
    protected static bool shown(string panel) => GameObject.Find("UI Root/" + panel + "/Window")?.activeInHierarchy == true;

    protected void click(string path) => Assert.True(NGUIHost.Click(find(path)), "click refused: " + path);

    protected void type(string path, string text) => Assert.True(NGUIHost.Type(find(path), text), "cannot type into " + path);

    protected static string label(string path) => find(path).GetComponent<UILabel>().text;

    // The text of the shown popup (ConfirmPanel), or null when none is shown.
    protected static string popup()
    {
        GameObject window = GameObject.Find("Download/Anchor/ConfirmPanel/Window");
        return window.activeInHierarchy ? window.transform.Find("Title").GetComponent<UILabel>().text : null;
    }

    // The questions of every book the server holds, to know what to tap.
    protected static readonly XElement[] questions = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data", "www", "book"),
        "question.xml", SearchOption.AllDirectories).SelectMany(f => XDocument.Load(f).Root.Elements("q")).ToArray();

    // Taps the options of the question shown in a question view (the quiz's Window/, or a PK room's Window/Question/,
    // which names its parts in capitals) as a pupil does: the right answer from question.xml, or a wrong one.
    protected void answer(string view, bool right)
    {
        bool pk = view.EndsWith("Question/");
        string crossword = view + (pk ? "Crossword/" : "crossword/"), choice = view + (pk ? "Choice/" : "choice/"),
            linematch = view + (pk ? "LineMatch/" : "linematch/");
        // The button of a choice, picture or true/false option, or its label.
        string option(int type, int i, bool text = false)
        {
            string win = choice + (type == 3 ? "winTrueFalse/" : type == 4 ? "winPicture/" : "winChoice/") + i;
            return text ? win + (type == 3 ? "/trueflaseCell" : type == 4 ? "/pictureCell" : "/choiceCell") + i : win;
        }
        // Whether a question of that text is the one shown (several books ask the same): its options are on the screen.
        bool fits(XElement q)
        {
            string[] a = q.Elements("a").Select(x => x.Value).ToArray();
            int type = (int)q.Attribute("type");
            if (type == 1)
            {
                string shown = string.Concat(Enumerable.Range(0, 9).Select(i => label(crossword + "qestionCells" + i + "/labelWord")));
                return a[(int)q.Attribute("right") - 1].All(shown.Contains);
            }
            if (type == 5)
            {
                return Enumerable.Range(0, a.Length).All(i => a.Any(x => x.StartsWith(label(linematch + "L" + i) + ">>")));
            }
            return Enumerable.Range(0, type > 2 ? 2 : a.Length).All(i => a.Contains(label(option(type, i, true))));
        }
        XElement q = null;
        until(() => (q = questions.FirstOrDefault(x => x.Element("text").Value == label(view + (pk ? "Question" : "labelQuestion")) && fits(x))) != null, "the question");
        wait(pk ? 0.1f : 0.5f);   // reading it
        string[] a = q.Elements("a").Select(x => x.Value).ToArray();
        int type = (int)q.Attribute("type");
        if (type == 1)
        {
            string[] grid = Enumerable.Range(0, 9).Select(i => crossword + "qestionCells" + i).ToArray();
            string word = a[(int)q.Attribute("right") - 1];
            foreach (char c in right ? word : "  ")
            {
                click(grid.First(p => find(p).GetComponent<Collider>().enabled && (right ? label(p + "/labelWord") == c.ToString() : !word.Contains(label(p + "/labelWord")))));
            }
        }
        else if (type == 5)
        {
            string[][] pairs = a.Select(x => x.Split(">>")).ToArray();
            for (int i = 0; i < pairs.Length; i++)
            {
                string to = pairs[(Array.FindIndex(pairs, p => p[0] == label(linematch + "L" + i)) + (right ? 0 : 1)) % pairs.Length][1];
                click(linematch + "L" + i);
                click(linematch + "R" + Enumerable.Range(0, pairs.Length).First(r => label(linematch + "R" + r) == to));
            }
        }
        else
        {
            string rightText = a[(int)q.Attribute("right") - 1];
            click(option(type, Enumerable.Range(0, a.Length).First(i => (label(option(type, i, true)) == rightText) == right)));
        }
    }

    protected static string errors() => string.Concat(Host.errors.Select(e => "\n" + e));

    protected void login(string account, string password = "123456")
    {
        type("UI Root/LoginPanel/Window/inputStudentID", account);
        type("UI Root/LoginPanel/Window/inputPassword", password);
        click("UI Root/LoginPanel/Window/btnLogin");
        until(() => shown("MainPanel"), "the main screen");
    }

    // Quits the game and starts it again on the same data folder (PlayerPrefs kept) and server.
    protected void restart()
    {
        string scene = SceneManager.GetActiveScene().name;
        bool camera = Host.hasCamera;
        Host.Reset();
        Host.SetDataFolder(Path.Combine(dir, "client"));
        Host.hasCamera = camera;
        Global.schoolType = Global.specialflag = 0;
        Global.chgPanelSchList.Clear();
        Global.userData = new UserData();
        Global.matchData = new MatchData();
        SceneManager.LoadScene(scene);
    }

    public void Dispose()
    {
        Host.Reset();
        server.Stop();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}
