using System.Linq;
using System.IO;
using BookGame;
using BookMsg;
using UnityEngine;
using Xunit;

// The PK arena (J23-J27): the game client under test plays against scripted peers (Peer.cs).
public class PkTests : GameTest
{
    /// <summary>
    /// Scene-path prefixes for the arena, the face-to-face menu, the room, the match and the result
    /// screens. Child names are appended to them before calling find, click or label.
    /// </summary>
    const string arena = "UI Root/PvpMainPanel/Window/", face = "UI Root/PvpFacePanel/Window/", room = "UI Root/PvpRoomPanel/Window/",
        pk = "UI Root/Pvp11Panel/Window/", result = "UI Root/PvpResultPanel/Window/";

    // The start scene loads the avatars (the child bundle) that the arena's screens show.
    public PkTests() : base("sxlm")
    {
    }

    /// <summary>
    /// Logs the peer in before returning it, so p.userID is filled for the createRoom, joinRoom and
    /// match requests that use it.
    /// </summary>
    Peer peer(string account)
    {
        Peer p = new Peer(server.TcpPort);
        p.login(account);
        return p;
    }

    /// <summary>
    /// Blocks until the reply with id 11230 arrives, read as RecFaceCreateRoom. The room number it
    /// returns is what the client later types in.
    /// </summary>
    static uint createRoom(Peer p, uint book)
    {
        p.send(new ReqFaceCreateRoom { userID = p.userID, bookID = book });
        return new RecFaceCreateRoom(p.waitFor(11230)).roomID;
    }

    /// <summary>
    /// Any result other than 1 fails the test here, before the client acts on a room the peer never
    /// entered.
    /// </summary>
    static void joinRoom(Peer p, uint number)
    {
        p.send(new ReqFaceJoinRoom { userID = p.userID, roomID = number });
        Assert.Equal(1, new RecFaceJoinRoom(p.waitFor(11231)).result);
    }

    /// <summary>
    /// The wait accepts either outcome: the arena shown with no popup, or a popup without the
    /// arena. This lets the refusal test reuse the same helper.
    /// </summary>
    void enterArena(string account = "pupil01")
    {
        login(account);
        click("UI Root/MainPanel/Window/btnPvp");
        until(() => shown("PvpMainPanel") ? popup() == null : popup() != null, "the PK arena and its books");
    }

    // Opens the join or watch keypad of the face-to-face PK and taps the room number in.
    void dial(string window, string button, string number)
    {
        // The window is "JoinWindow" or "WatchWindow". Each character taps the keypad child of
        // that name, so the number must be digits only.
        click(arena + "WindowMain/FaceButton");
        click(face + "SelectWindow/" + button);
        foreach (char c in number)
        {
            click(face + window + "/" + c);
        }
    }

    // Creates a face-to-face room on the first passed book, as its owner; returns the room number.
    uint hostRoom()
    {
        click(arena + "WindowMain/FaceButton");
        click(face + "SelectWindow/CreateButton");
        // Confirm stays disabled until a book is picked. Tapping the grid's first child both picks
        // the book and enables Confirm.
        Assert.False(enabled(face + "CreateWindow/ConfirmButton"));
        Assert.True(NGUIHost.Click(find(face + "CreateWindow/ScrollView/Grid").transform.GetChild(0).gameObject));
        click(face + "CreateWindow/ConfirmButton");
        until(() => shown("PvpRoomPanel"), "the room");
        return uint.Parse(label(room + "Info/Room"));
    }

    /// <summary>
    /// Throws if the object has no UIButton, so it only suits button paths.
    /// </summary>
    bool enabled(string path) => find(path).GetComponent<UIButton>().isEnabled;

    [Fact]
    public void PupilEntersArenaSeesRanksAndOpensPlayerCard()
    {
        enterArena();
        // The score label, then a six-row rank list. Tapping the second row opens the player card,
        // which shows rank 2.
        Assert.Equal("120", label(arena + "Top/Score"));
        Transform grid = find(arena + "WindowMain/Ranking/ScrollView/Grid").transform;
        until(() => grid.childCount == 6, "the rank list");
        Assert.Equal(1, find(arena + "WindowMain/Ranking/MyRank").transform.childCount);
        Assert.True(NGUIHost.Click(grid.GetChild(1).gameObject));
        until(() => find(arena + "WindowPlayerInfo").activeInHierarchy, "the player card");
        Assert.Equal("李小红", label(arena + "WindowPlayerInfo/Head/Name"));
        Assert.Equal("2", label(arena + "WindowPlayerInfo/Rank"));
        click(arena + "WindowPlayerInfo/ButtonConfirm");
        Assert.False(find(arena + "WindowPlayerInfo").activeInHierarchy);
    }

    [Fact]
    public void ArenaRefusesPupilWithoutPassedBook()
    {
        // pupil05 has no passed book, so the arena refuses entry and the main screen stays.
        enterArena("pupil05");
        Assert.Equal("没有通关的书，无法进入竞技场！", popup());
        Assert.False(shown("PvpMainPanel"));
        Assert.True(shown("MainPanel"));
    }

    [Fact]
    public void PupilHostsRoomOpponentJoinsAndOwnerLeaves()
    {
        enterArena();
        string number = hostRoom().ToString();
        // The room number has six digits and no leading zero.
        Assert.Matches("^[1-9][0-9]{5}$", number);
        Assert.Equal("龟兔赛跑", label(room + "Info/Bookname"));
        Assert.Equal("王小明", label(room + "Member/Slot0/Name"));
        // Start stays disabled while the owner is alone and enables once the peer joins.
        Assert.False(enabled(room + "StartButton"));

        using Peer other = peer("pupil02");
        joinRoom(other, uint.Parse(number));
        until(() => enabled(room + "StartButton"), "the opponent");
        Assert.Equal("李小红", label(room + "Member/Slot1/Name"));
        Assert.False(find(room + "Member/Slot1/Waiting").activeInHierarchy);

        click(room + "BackButton");
        until(() => shown("PvpMainPanel"), "the arena after leaving");
        // When the client owner backs out, the room is disbanded, and the peer gets message 11312
        // carrying the same room number.
        Assert.Equal(uint.Parse(number), new RecDisbandRoom(other.waitFor(11312)).roomID);
    }

    [Fact]
    public void PupilJoinsRoomByNumberAndLeavesIt()
    {
        using Peer owner = peer("pupil02");
        string number = createRoom(owner, 101).ToString();
        enterArena();
        // Example: with room 123456 this dials 12345 then 9. Six digits enable Confirm, backspace
        // leaves five and disables it, and tapping 6 completes the real number.
        dial("JoinWindow", "JoinButton", number.Substring(0, 5) + "9");
        Assert.True(enabled(face + "JoinWindow/ConfirmButton"));
        click(face + "JoinWindow/BaskspaceButton");
        Assert.False(enabled(face + "JoinWindow/ConfirmButton"));
        click(face + "JoinWindow/" + number[5]);
        click(face + "JoinWindow/ConfirmButton");
        until(() => shown("PvpRoomPanel"), "the room");
        Assert.Equal(number, label(room + "Info/Room"));
        Assert.Equal("李小红", label(room + "Member/Slot0/Name"));
        Assert.Equal("王小明", label(room + "Member/Slot1/Name"));
        // Only the owner gets a Start button, so the joining client has none.
        Assert.False(find(room + "StartButton").activeInHierarchy);
        // The owner peer is told of the join, then of the quit, with member id 10001, the id these
        // assertions expect for the client's account.
        Assert.Equal(10001u, new RecRoomJoin(owner.waitFor(11310)).member.userID);

        click(room + "BackButton");
        until(() => shown("PvpFacePanel"), "the face-to-face menu");
        Assert.Equal(10001u, new RecQuitRoom(owner.waitFor(11311)).memberID);
    }

    [Theory]
    [InlineData("none", "不存在的房间，请重新输入")]
    [InlineData("full", "房间位置已满，无法加入")]
    [InlineData("started", "比赛已经开始，无法加入")]
    [InlineData("unpassed", "需要评测通过这本书才可以PK哦~是否去评测？")]
    public void JoiningRoomIsRefusedWithReason(string state, string why)
    {
        using Peer owner = peer("pupil02"), other = peer("pupil03");
        // Example: "none" skips creation and dials room 0, which D6 pads to 000000. "unpassed"
        // uses book 103. Both "full" and "started" have a second peer join, and "started" also
        // begins the match and waits for reply 11320.
        uint number = state == "none" ? 0 : createRoom(owner, state == "unpassed" ? 103u : 101u);
        if (state == "full" || state == "started")
        {
            joinRoom(other, number);
        }
        if (state == "started")
        {
            owner.send(new ReqBeginMatch { userID = owner.userID, roomID = number });
            owner.waitFor(11320);
        }
        enterArena();
        dial("JoinWindow", "JoinButton", number.ToString("D6"));
        click(face + "JoinWindow/ConfirmButton");
        until(() => popup() != null, "the refusal");
        Assert.Equal(why, popup());
        Assert.False(shown("PvpRoomPanel"));
    }

    [Fact]
    public void SpectatorWatchesMatchToItsResult()
    {
        using Peer owner = peer("pupil02"), other = peer("pupil03");
        uint number = createRoom(owner, 101);
        joinRoom(other, number);
        enterArena();
        // Both slots are taken by peers, so the client enters as a watcher and is listed under
        // Watcher, not as a member.
        dial("WatchWindow", "WatchButton", number.ToString());
        click(face + "WatchWindow/ConfirmButton");
        until(() => shown("PvpRoomPanel"), "the room");
        Assert.Equal("李小红", label(room + "Member/Slot0/Name"));
        Assert.Equal("张小刚", label(room + "Member/Slot1/Name"));
        Assert.Equal("王小明", label(room + "Watcher/labelWatch0"));
        Assert.False(find(room + "StartButton").activeInHierarchy);

        owner.send(new ReqBeginMatch { userID = owner.userID, roomID = number });
        // Each player waits for 11320 after the owner begins, then sends ready. The owner then
        // waits for 11401 before the client is expected to show question 1.
        foreach (Peer p in new[] { owner, other })
        {
            p.waitFor(11320);
            p.send(new ReqMatchReady { userID = p.userID, roomID = number });
        }
        owner.waitFor(11401);
        until(() => shown("Pvp11Panel") && label(pk + "Round") == "1/5题", "the first question");
        Assert.Equal("李小红", label(pk + "Player/Left/Name"));
        Assert.True(find(pk + "Mask").activeInHierarchy);
        // The owner answers question 1 right, which sets the hint. The opponent then answers
        // questions 2 to 5 wrong (right = -1), so the owner wins.
        owner.send(new ReqAnswer { userID = owner.userID, roomID = number, questionIndex = 1, right = 1 });
        until(() => label(pk + "Hint") == "李小红抢答成功，张小刚损失[f00700]20[ffffff]点智力值", "the hint");
        for (ushort i = 2; i <= 5; i++)
        {
            other.send(new ReqAnswer { userID = other.userID, roomID = number, questionIndex = i, right = -1 });
        }
        until(() => shown("PvpResultPanel"), "the result");
        Assert.Equal("胜利彩带", find(result + "Result/Result").GetComponent<UISprite>().spriteName);
        Assert.Equal("李小红", label(result + "Result/Winner/Name"));
        Assert.Equal("张小刚", label(result + "Result/Loser/Name"));
    }

    // Hosts a room that pupil02 joins and starts the match; the opponent is ready at once.
    Peer startMatch(bool opponentReady = true)
    {
        // The caller owns the returned peer and must dispose it. With opponentReady false, the
        // peer never sends ready, which the no-show test relies on.
        Peer other = peer("pupil02");
        enterArena();
        uint number = hostRoom();
        joinRoom(other, number);
        until(() => enabled(room + "StartButton"), "the opponent");
        click(room + "StartButton");
        other.waitFor(11320);
        if (opponentReady)
        {
            other.send(new ReqMatchReady { userID = other.userID, roomID = number });
            until(() => shown("Pvp11Panel") && label(pk + "Round") == "1/5题", "the first question");
        }
        return other;
    }

    [Fact]
    public void PupilPlaysMatchAndWins()
    {
        using Peer other = startMatch();
        Assert.Equal("王小明", label(pk + "Player/Left/Name"));
        Assert.Equal("李小红", label(pk + "Player/Right/Name"));
        // The pupil answers the first choice question (whichever option); the opponent answers every other one wrong.
        Transform choice = find(pk + "Question/Choice").transform;
        bool answered = false;
        for (ushort i = 1; i <= 5; i++)
        {
            ushort index = i;
            // Each round waits for its number in the round label, the question shown and the mask
            // hidden. The mask is shown right after the pupil's tap.
            until(() => label(pk + "Round") == index + "/5题" && find(pk + "Question").activeInHierarchy && !find(pk + "Mask").activeInHierarchy, "question " + i);
            wait(0.5f);
            // Only the first active choice question is answered, by its option "0". Every other
            // round, including non-choice ones, is answered wrong by the peer.
            Transform option = answered || !choice.gameObject.activeInHierarchy ? null
                : choice.Cast<Transform>().Where(w => w.gameObject.activeSelf).Select(w => w.Find("0")).FirstOrDefault(o => o != null);
            if (option != null)
            {
                Assert.True(NGUIHost.Click(option.gameObject));
                Assert.True(find(pk + "Mask").activeInHierarchy);
                answered = true;
            }
            else
            {
                // The room id is taken from the client's Global.roomData, because startMatch
                // returns only the peer.
                other.send(new ReqAnswer { userID = other.userID, roomID = Global.roomData.roomID, questionIndex = i, right = -1 });
            }
        }
        Assert.True(answered);
        until(() => shown("PvpResultPanel"), "the result");
        Assert.Equal("胜利彩带", find(result + "Result/Result").GetComponent<UISprite>().spriteName);
        Assert.Equal("王小明", label(result + "Result/Winner/Name"));
        // The result's 20 gold is added to the client's total, expected as 320, and the arena
        // score goes from 120 to 130.
        until(() => label(result + "Result/Gold") == "20", "the gold won");
        Assert.Equal(320, Global.userData.gold);
        click(result + "ContinueButton");
        until(() => shown("PvpMainPanel"), "the arena");
        Assert.Equal("130", label(arena + "Top/Score"));
    }

    // The pupil's copy of the book lacks the questions the server asks: the pupil cannot answer, the opponent plays on.
    [Fact]
    public void MatchGoesOnWhenQuestionIsNotInBook()
    {
        string file = Path.Combine(dir, "server", "www", "book", "101", "question.xml");
        // Rewrites every question id that starts with 101 in the server's book file. For example,
        // id="10120" becomes id="90120". Host.errors staying empty shows the missing questions
        // raised no error.
        File.WriteAllText(file, File.ReadAllText(file).Replace("id=\"101", "id=\"901"));
        using Peer other = startMatch();
        Assert.True(find(pk + "Mask").activeInHierarchy);
        for (ushort i = 1; i <= 5; i++)
        {
            other.send(new ReqAnswer { userID = other.userID, roomID = Global.roomData.roomID, questionIndex = i, right = -1 });
        }
        until(() => shown("PvpResultPanel"), "the result");
        Assert.Equal("王小明", label(result + "Result/Winner/Name"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MatchEndsWhenOpponentNeverComes()
    {
        using Peer other = startMatch(false);
        // The opponent never sends ready, so the match ends with a notice and the client returns
        // to the main screen.
        until(() => popup() != null, "the notice");
        Assert.Equal("对方玩家未加入房间！", popup());
        Assert.True(shown("MainPanel"));
    }

    [Fact]
    public void OpponentDroppingMidMatchLosesIt()
    {
        Peer other = startMatch();
        // Closing the peer's socket mid-match makes the client show the dropped notice and a win
        // over that player.
        other.Dispose();
        until(() => shown("PvpResultPanel"), "the result");
        Assert.Equal("对方玩家已掉线！", popup());
        Assert.Equal("胜利彩带", find(result + "Result/Result").GetComponent<UISprite>().spriteName);
        Assert.Equal("李小红", label(result + "Result/Loser/Name"));
    }
}
