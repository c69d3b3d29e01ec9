/*
 * The game's scenes, as Unity's scene files held them: the objects, components and inspector links of
 * each scene the code loads, and the lengths of the inspector arrays. register() hands them to the engine
 * stand-in (Host.scenes, Host.arrayLengths); the player and the tests load them with SceneManager.
 * - "start", the intro (first in the build; no code loads it by name): StartVideo with its video and the
 *   hidden loading screen, which carries BookGame.loading and the bar both scripts fill. When the video
 *   ends StartVideo shows that screen and loads "sxlm"; the screen's own load never activates, because
 *   the first activation replaces the intro and ends its coroutine, so the main scene loads once.
 * - "sxlm" and "scene", the main scene: the object carrying HotUpdate (it adds GameManager), the Download
 *   root (DownloadPanel and the Anchor children GameManager fills), "UI Root" with every panel, and the
 *   objects of the asset bundles (UI Bg, Sound, Effect, Child). The bundles here hold blank placeholders,
 *   so the scene holds those objects itself, under both names.
 * A panel's root stays active and shows or hides its "Window"; its inspector links are children of the
 * window (so they show and take clicks with it), prefab links are templates under a hidden "Prefabs".
 * Every window and sub-window starts hidden; toggles under one parent form one group.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BookGame;
using UnityEngine;

public static class Scenes
{
    public const string intro = "start";

    // The inspector arrays' lengths, as the code implies them.
    public static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        // ChapterPanel shows 10 chapters a page in two cells of 5
        { "ChapterCell.cell", 5 }, { "ChapterCell.unlock", 5 }, { "ChapterCell.locked", 5 }, { "ChapterCell.star1", 5 },
        { "ChapterCell.star2", 5 }, { "ChapterCell.star3", 5 }, { "ChapterCell.cd", 5 }, { "ChapterCell.number", 5 },
        // 3 or 4 options; picture and true/false questions have 2
        { "Choice.choiceCell", 4 }, { "Choice.pictureCell", 2 }, { "Choice.trueflaseCell", 2 },
        // the 3x3 grid of characters; the answer word has at most the 9 characters the grid holds
        { "Crossword.qestionCells", 9 }, { "Crossword.answerCells", 9 },
        // 3 or 4 pairs
        { "LineMatch.leftCell", 4 }, { "LineMatch.rightCell", 4 }, { "LineMatch.line", 4 }, { "LineMatch.rightPoint", 4 },
        { "LineMatch.leftSelect", 4 }, { "LineMatch.leftMatch", 4 }, { "LineMatch.rightMatch", 4 },
        // room passwords of 6 digits, keys 0-9
        { "PvpFacePanel.joinPassword", 6 }, { "PvpFacePanel.joinKeyboard", 10 },
        { "PvpFacePanel.watchPassword", 6 }, { "PvpFacePanel.watchKeyboard", 10 },
        // up to 10 watchers are named
        { "PvpRoomPanel.labelWatch", 10 },
        // one page of numperpage ranks; books in pages of 6
        { "RankPanel.rankCell", 8 }, { "RankPanel.rankBookCell", 6 },
        { "RankPanel1.rankCell", 4 }, { "RankPanel1.rankBookCell", 6 },
        // no paging: a cell for each item of a kind (Data/item.xml has 20 clothes)
        { "BagPanel.bagCell", 20 },
        // pages of as many books / goods as there are cells
        { "BooksPanel.bookCells", 6 }, { "MallPanel.mallCell", 8 },
    };

    public static void register()
    {
        Host.scenes[intro] = buildIntro;
        Host.scenes["sxlm"] = buildMain;
        Host.scenes["scene"] = buildMain;
        foreach (KeyValuePair<string, int> pair in lengths)
        {
            Host.arrayLengths[pair.Key] = pair.Value;
        }
    }

    static void buildIntro()
    {
        GameObject video = new GameObject("StartVideo");
        GameObject screen = add(video.transform, "loading");
        screen.SetActive(false);
        BookGame.loading bar = screen.AddComponent<BookGame.loading>();
        StartVideo start = video.AddComponent<StartVideo>();
        UnityEngine.Object.Destroy(start.processView.gameObject);
        start.processView = bar.processView;
    }

    static Transform uiRoot;

    static void buildMain()
    {
        new GameObject("GameManager").AddComponent<HotUpdate>();

        GameObject bg = new GameObject("UI Bg");
        bg.AddComponent<BgManager>();
        add(bg.transform, "Camera").AddComponent<Camera>();

        uiRoot = new GameObject("UI Root").transform;
        camera(uiRoot);
        buildPanels();

        GameObject download = new GameObject("Download");
        Transform anchor = add(download.transform, "Anchor").transform;
        add(anchor, "DownloadPanel").AddComponent<DownloadPanel>();
        foreach (string path in new[] { "ConfirmPanel/Window", "ConfirmPanel/SuccessWindow", "ConfirmPanel/TipsWindow",
            "ConfirmPanel2/Window", "BlackPanel/Window" })
        {
            anchor.Find(path);
        }
        anchor.Find("Backdoor/Console").gameObject.SetActive(false);
        camera(download.transform);
        hideWindows(download.transform);
        hideWindows(uiRoot);
        groupToggles();

        GameObject sound = new GameObject("Sound");
        add(sound.transform, "SoundEffect").AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        new GameObject("Effect").AddComponent<EffectManager>();
        GameObject child = new GameObject("Child");
        child.AddComponent<ChildMgr>();
        child.AddComponent<CharacterManager>();
    }

    static void buildPanels()
    {
        LoginPanel login = panel<LoginPanel>("LoginPanel");
        nest(login, "duplicateWindow", "duplicateMask", "gridName");
        login.btnQrcode.SetActive(false);
        login.btnFace.SetActive(false);

        MainPanel main = panel<MainPanel>("MainPanel");
        nest(main, "windowSetting", "btnSound", "btnFingerSet", "btnModifyPwd", "btnQRCode",
            "windowSound", "windowModifyPwd", "windowFingerSet", "windowQRCode");
        nest(main, "windowSound", "sliderSound", "sliderSoundEffect");
        nest(main, "windowModifyPwd", "inputOldPwd", "inputNewPwd1", "inputNewPwd2", "btnSavePwd", "btnCancelPwd");
        nest(main, "windowQRCode", "textureQRCode");
        nest(main, "windowOption", "btnUp", "btnSetting");
        // the badges of a new notice and a new reading task
        foreach (GameObject button in new[] { main.btnNotice, main.btnReadTask })
        {
            add(button.transform, "RedPoint").AddComponent<UISprite>().spriteName = "RedPoint";
        }

        BooksPanel books = panel<BooksPanel>("BooksPanel", t =>
        {
            for (int i = 0; i < lengths["BooksPanel.bookCells"]; i++)
            {
                cover(t, "bookCells" + i);
            }
            cover(t, "prefabBookcell");
        });
        nest(books, "windowBook", "textureCover", "labelBookName", "labelBookAuthor", "labelQuestionMaker1",
            "labelQuestionMaker2", "btnBookMask", "btnAnswer", "btnCollect", "labelCollect", "btnDesc", "windowDesc");
        nest(books, "windowDesc", "labelDesc", "boxDesc", "btnDescBack");
        nest(books, "windowSearch", "gridSearch");
        nest(books, "goToggleNormal", "toggleHot", "toggleCollect", "toggleBookType1", "toggleBookType2",
            "toggleBookType3", "toggleBookType4", "toggleBookType5", "toggleBookType6");
        nest(books, "goToggleSpecial", "toggleLibrary", "toggleBookshelf");
        books.toggleLibrary.value = true;

        ChapterPanel chapters = panel<ChapterPanel>("ChapterPanel", t =>
        {
            Transform grid = add(t, "gridChapter").transform;
            for (int i = 0; i < 2; i++)
            {
                ChapterCell cell = add(grid, "Cell" + i).AddComponent<ChapterCell>();
                for (int j = 0; j < cell.cell.Length; j++)
                {
                    Transform c = cell.cell[j].transform;
                    foreach (Component part in new Component[] { cell.unlock[j].transform, cell.locked[j].transform,
                        cell.star1[j].transform, cell.star2[j].transform, cell.star3[j].transform, cell.cd[j], cell.number[j] })
                    {
                        part.transform.SetParent(c, false);
                    }
                }
            }
        });
        nest(chapters, "hintWindow", "hintOk");

        AnswerPanel answer = panel<AnswerPanel>("AnswerPanel", t =>
        {
            crossword(add(t, "crossword"));
            choice(add(t, "choice"));
            lineMatch(add(t, "linematch"));
        });
        nest(answer, "windowCountdown", "labelCountdown");

        panel<ResultPanel>("ResultPanel");
        ExamPanel exam = panel<ExamPanel>("ExamPanel", null, "windowResult");
        nest(exam, "windowResult", "go100", "goCrown", "spriteHead", "spriteStar", "spriteBorder1", "spriteBorder2",
            "spriteScore1", "spriteScore2", "labelBook", "btnResultBack");
        AccountPanel account = panel<AccountPanel>("AccountPanel");
        nest(account, "windowHint", "btnHintConfirm");
        panel<BagPanel>("BagPanel");
        panel<MallPanel>("MallPanel");
        UsrInfoPanel user = panel<UsrInfoPanel>("UserInfoPanel", t =>
        {
            for (int i = 0; i < 3; i++)
            {
                add(t.Find("Window"), "Book" + i).AddComponent<UsrInfoBookCell>();
            }
        });
        nest(user, "hintWin", "btnCloseHintWin");
        panel<RankPanel>("RankPanel");
        panel<RankPanel1>("RankPanel1");
        panel<RankPanelSC>("RankPanelSC");
        panel<NoticePanel>("NoticePanel");
        panel<ReadBankPanel>("ReadBankPanel");
        panel<ReadTaskPanel>("ReadTaskPanel");
        panel<LoadingPanel>("LoadingPanel");

        panel<PvpMainPanel>("PvpMainPanel", t =>
        {
            Transform icon = t.Find("Window/Top/Brain/Icon");
            for (int i = 0; i < 5; i++)
            {
                add(icon, "Point" + i).AddComponent<UISprite>();
            }
            t.Find("prefabRank").gameObject.AddComponent<PvpRankCell>();
        });
        PvpFacePanel face = panel<PvpFacePanel>("PvpFacePanel");
        nest(face, "Window/JoinWindow", "joinPassword", "joinKeyboard");
        nest(face, "Window/WatchWindow", "watchPassword", "watchKeyboard");
        for (int i = 0; i < 10; i++)
        {
            face.joinKeyboard[i].name = face.watchKeyboard[i].name = i.ToString();
        }
        PvpRoomPanel room = panel<PvpRoomPanel>("PvpRoomPanel");
        nest(room, "Window/Watcher", "labelWatch");
        Pvp11Panel pvp = panel<Pvp11Panel>("Pvp11Panel", question);
        pvp.transform.Find("Loading").gameObject.SetActive(false);
        panel<PvpResultPanel>("PvpResultPanel");
        panel<PvpFriendPanel>("PvpFriendPanel");
        panel<PvpLeisureModePanel>("PvpLeisureModePanel");

        panel<SchoolPKCreatePanel>("SchoolPKCreatePanel", t =>
        {
            for (int i = 1; i <= 6; i++)
            {
                cover(t, "WindowCreate/Book/BookCell" + i);
                cover(t, "WindowBook/Books/BookCell" + i).AddComponent<SchoolPKBookCell>();
            }
        }, false);
        panel<SchoolPKHallPanel>("SchoolPKHallPanel");
        panel<SchoolPKMatchPanel>("SchoolPKMatchPanel");
        InterscholasticRoomPanel inter = panel<InterscholasticRoomPanel>("InterscholasticRoomPanel", question);
        inter.transform.Find("Loading").gameObject.SetActive(false);
        panel<InterscholasticMatchPanel>("InterscholasticMatchPanel", null, false);

        // the marquee: the label crosses the window in 10 s, started by the panel
        AnnouncePanel announce = panel<AnnouncePanel>("AnnouncePanel", t =>
        {
            TweenPosition marquee = add(t, "labelAnnounce").AddComponent<TweenPosition>();
            marquee.from = new Vector3(600f, 0f, 0f);
            marquee.to = new Vector3(-600f, 0f, 0f);
            marquee.duration = 10f;
            marquee.enabled = false;
        }, "goLoginAnnounce");
        announce.goLoginAnnounce.SetActive(false);

        // the on-screen keyboard: a key per digit and letter, each a KeyCell showing its character in "Num"
        GameObject keyboard = add(uiRoot, "Keyboard");
        Transform keys = add(keyboard.transform, "window").transform;
        List<UILabel> letters = new List<UILabel>();
        foreach (char c in "1234567890qwertyuiopasdfghjklzxcvbnm")
        {
            GameObject key = add(keys, c.ToString());
            UILabel num = add(key.transform, "Num").AddComponent<UILabel>();
            num.text = c.ToString();
            key.AddComponent<KeyCell>();
            if (char.IsLetter(c))
            {
                letters.Add(num);
            }
        }
        Keyboard board = keyboard.AddComponent<Keyboard>();
        board.letterLabelList.AddRange(letters);
        nest(board, "window", "inputLabel", "keyCaps", "keyDel", "keyDone", "keyBack");
    }

    // A panel under "UI Root". `parts` builds what the panel's Awake reads before the panel is added.
    static T panel<T>(string name, Action<Transform> parts = null, params string[] atRoot) where T : Component
    {
        return panel<T>(name, parts, true, atRoot);
    }

    static T panel<T>(string name, Action<Transform> parts, bool hasWindow, params string[] atRoot) where T : Component
    {
        Transform root = add(uiRoot, name).transform;
        Transform window = hasWindow ? add(root, "Window").transform : null;
        List<Transform> prefabs = new List<Transform>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(GameObject) && (f.Name.StartsWith("prefab") || f.Name.EndsWith("Pref") || f.Name.StartsWith("fx")))
            {
                Transform t = root.Find(f.Name);
                t.gameObject.SetActive(false);
                prefabs.Add(t);
            }
        }
        if (parts != null)
        {
            parts(root);
        }
        T panel = root.gameObject.AddComponent<T>();
        if (window != null)
        {
            foreach (Transform t in links(panel))
            {
                if (t.parent == root && t != window && !prefabs.Contains(t) && Array.IndexOf(atRoot, t.name) < 0)
                {
                    t.SetParent(window, false);
                }
            }
        }
        if (prefabs.Count > 0)
        {
            GameObject holder = add(root, "Prefabs");
            holder.SetActive(false);
            foreach (Transform t in prefabs)
            {
                t.SetParent(holder.transform, false);
                t.gameObject.SetActive(true);
            }
        }
        return panel;
    }

    // The question views of a PK room (Window/Question/...), built before the panel finds them.
    static void question(Transform panel)
    {
        Transform q = panel.Find("Window/Question");
        crossword(add(q, "Crossword"));
        choice(add(q, "Choice"));
        lineMatch(add(q, "LineMatch"));
    }

    // The answer cells sit under "Answer", the node Crossword moves to centre the word.
    static void crossword(GameObject go)
    {
        Crossword c = go.AddComponent<Crossword>();
        Transform answer = add(go.transform, "Answer").transform;
        foreach (CrosswordCell cell in c.answerCells)
        {
            cell.transform.SetParent(answer, false);
        }
    }

    // Each option label sits in a button named by its index, under its window.
    static void choice(GameObject go)
    {
        Choice c = go.AddComponent<Choice>();
        options(c.choiceCell, c.winChoice);
        options(c.pictureCell, c.winPicture);
        options(c.trueflaseCell, c.winTrueFalse);
        c.picture.transform.SetParent(c.winPicture.transform, false);
    }

    static void options(UILabel[] labels, GameObject window)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].transform.SetParent(add(window.transform, i.ToString()).transform, false);
        }
    }

    // The items are clicked themselves and named L0.. and R0..
    static void lineMatch(GameObject go)
    {
        LineMatch m = go.AddComponent<LineMatch>();
        for (int i = 0; i < m.leftCell.Length; i++)
        {
            m.leftCell[i].name = "L" + i;
            m.rightCell[i].name = "R" + i;
        }
    }

    // A book cell: "Cover" with its background sprite as first child, "Name", "Recommend".
    static GameObject cover(Transform parent, string path)
    {
        Transform cell = parent.Find(path);
        add(cell.Find("Cover"), "Bg").AddComponent<UISprite>();
        return cell.gameObject;
    }

    static void camera(Transform root)
    {
        GameObject cam = add(root, "Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
    }

    // Every window and sub-window starts hidden.
    static void hideWindows(Transform root)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.name.IndexOf("window", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    // Toggles under one parent are one group, as the scene set them.
    static void groupToggles()
    {
        Dictionary<Transform, int> groups = new Dictionary<Transform, int>();
        List<UIToggle> toggles = new List<UIToggle>(uiRoot.GetComponentsInChildren<UIToggle>(true));
        foreach (UIToggle t in toggles)
        {
            Transform p = t.transform.parent;
            if (!groups.ContainsKey(p) && toggles.FindAll(o => o.transform.parent == p).Count > 1)
            {
                groups[p] = groups.Count + 1;
            }
            if (groups.TryGetValue(p, out int g))
            {
                t.group = g;
            }
        }
    }

    // Puts the objects of the named fields under `into` (a field of the component, or a path below it).
    static void nest(Component c, string into, params string[] fields)
    {
        List<Transform> target = linked(c, into);
        Transform parent = target.Count > 0 ? target[0] : c.transform.Find(into);
        foreach (string f in fields)
        {
            foreach (Transform t in linked(c, f))
            {
                t.SetParent(parent, false);
            }
        }
    }

    static List<Transform> linked(Component c, string field)
    {
        List<Transform> list = new List<Transform>();
        FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f != null)
        {
            collect(list, f.GetValue(c));
        }
        return list;
    }

    // The objects a component's inspector fields link to.
    static List<Transform> links(Component c)
    {
        List<Transform> list = new List<Transform>();
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                {
                    collect(list, f.GetValue(c));
                }
            }
        }
        return list;
    }

    static void collect(List<Transform> list, object value)
    {
        if (value is Array array)
        {
            foreach (object o in array)
            {
                collect(list, o);
            }
        }
        else if (value is GameObject go)
        {
            list.Add(go.transform);
        }
        else if (value is Component c && c != null)
        {
            list.Add(c.transform);
        }
    }

    static GameObject add(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
