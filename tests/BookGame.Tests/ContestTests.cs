/*
 * Plays the game through its UI against the game's server, as a school's pupils and teacher, to
 * check class contests and inter-school rooms. Other contestants are Peer clients, each logged in
 * straight over the server's TCP port, which send requests and wait for replies by message number.
 * row, openHall, teacherCreates, enterContest and selection build on one another to reach a given
 * point of a contest. The contest stages move only when a test sends the server's "contest 1 next"
 * console command. So each command is followed by an until that waits for the screen it should
 * bring, before the next command is sent.
 */
using System;
using System.Linq;
using BookGame;
using BookMsg;
using UnityEngine;
using Xunit;

// School contests (J28-J35): a teacher creates one, pupils browse, sign up, enter and play it; the
// stages are moved on by console commands of the server stand-in; other contestants are peers.
public class ContestTests : GameTest
{
    /// <summary>
    /// The UI paths used here: popup is the title label of the shared confirm dialog, through which
    /// the game's prompts are read. success is the title of its success window, which carries the
    /// pass and champion notices.
    /// </summary>
    const string create = "UI Root/SchoolPKCreatePanel/", hall = "UI Root/SchoolPKHallPanel/Window/",
        match = "UI Root/SchoolPKMatchPanel/Window/", popup = "Download/Anchor/ConfirmPanel/Window/Title",
        success = "Download/Anchor/ConfirmPanel/SuccessWindow/Title";

    public ContestTests() : base("sxlm")
    {
    }

    /// <summary>
    /// Each peer holds its own connection, so callers keep it in a using block, and the connection
    /// closes when the test ends.
    /// </summary>
    Peer peer(string account)
    {
        Peer p = new Peer(server.TcpPort);
        p.login(account);
        return p;
    }

    // The hall's row of a contest, once the list has come.
    Transform row(uint matchId)
    {
        Transform grid = find(hall + "ScrollView/Grid").transform;
        Transform r = null;
        // The assignment inside the lambda keeps the row found on the last poll, so r is set once
        // until returns. Rows hidden by activeSelf are passed over, and so are cells whose match
        // is null, because ?. makes that compare unequal to matchId.
        until(() => (r = grid.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf && c.GetComponent<SchoolPKHallCell>().match?.matchId == matchId)) != null, "contest " + matchId);
        return r;
    }

    static string text(Transform t, string child) => t.Find(child).GetComponent<UILabel>().text;

    /// <summary>
    /// A refused click fails the test at once, with a message that names the child.
    /// </summary>
    void clickIn(Transform t, string child) => Assert.True(NGUIHost.Click(t.Find(child).gameObject), "click refused: " + child);

    void openHall(string account = "pupil01")
    {
        login(account);
        click("UI Root/MainPanel/Window/btnSchoolPK");
        until(() => shown("SchoolPKHallPanel"), "the contest hall");
    }

    /// <summary>
    /// Logs in as the teacher by typing into the login screen, and creates a class contest for the
    /// first grade and that grade's first class. With pickBook false, no book is chosen, so the
    /// form goes out without one. Only month, day, hour and minute are typed; no year is entered.
    /// </summary>
    void teacherCreates(DateTime at, bool pickBook = true)
    {
        type("UI Root/LoginPanel/Window/inputStudentID", "teacher01");
        type("UI Root/LoginPanel/Window/inputPassword", "123456");
        click("UI Root/LoginPanel/Window/btnLogin");
        until(() => find(create + "WindowCreator").activeInHierarchy, "the contest creator");
        click(create + "WindowCreator/ClassPKButton");
        until(() => label(create + "WindowCreate/Grade/Grade1/Label") == "三年级", "the teacher's grades");
        Assert.True(find(create + "WindowCreate/Grade/Grade1").GetComponent<UIToggle>().value);   // the first grade is chosen
        click(create + "WindowCreate/Grade/Grade1");
        click(create + "WindowCreate/Class/SelectBtn");
        // Taps the grid's first child, which is the class that the next line expects to read back
        // as 3年1班.
        Assert.True(NGUIHost.Click(find(create + "WindowCreate/Class/SelectClass/Scroll View/Grid").transform.GetChild(0).gameObject));
        click(create + "WindowCreate/Class/SelectClass/SureBtn");
        Assert.Equal("3年1班", label(create + "WindowCreate/Class/SelectBtn/Label"));
        if (pickBook)
        {
            click(create + "WindowCreate/Book/SelectButton");
            until(() => find(create + "WindowBook").activeInHierarchy, "the book list");
            // The first book cell must show its completion rate before it is picked, and the pick
            // must appear in the first selection slot.
            Assert.Equal("阅读完成率:80%", label(create + "WindowBook/Books/BookCell1/PassLabel"));
            click(create + "WindowBook/Books/BookCell1");
            Assert.Equal("龟兔赛跑", label(create + "WindowBook/Selection/Book1/BookName"));
            click(create + "WindowBook/ConfirmButton");
        }
        // For example, at = 3 May 09:07 is typed as "5", "3", "9" and "7", and the hall row later
        // reads "05-03 09:07".
        type(create + "WindowCreate/Time/MonthInput", at.Month.ToString());
        type(create + "WindowCreate/Time/DateInput", at.Day.ToString());
        type(create + "WindowCreate/Time/HourInput", at.Hour.ToString());
        type(create + "WindowCreate/Time/MinuteInput", at.Minute.ToString());
        click(create + "WindowCreate/ConfirmButton");
    }

    [Fact]
    public void TeacherCreatesClassContest()
    {
        using Peer pupil = peer("pupil02");
        // A start one day ahead keeps the contest unstarted, which is why the row is expected to
        // read 未开始 with EnterButton hidden.
        DateTime at = DateTime.Now.AddDays(1);
        teacherCreates(at);
        until(() => shown("SchoolPKHallPanel"), "the contest hall");
        // The new contest is awaited as id 3, the number after contests 1 and 2, which the other
        // tests find in the hall.
        Transform r = row(3);
        Assert.Equal(at.ToString("MM-dd HH:mm"), text(r, "Time"));
        Assert.Equal("三年级1班", text(r, "Class"));
        Assert.Equal("未开始", text(r, "State"));
        Assert.False(r.Find("EnterButton").gameObject.activeSelf);
        // The peer logged in before the teacher confirmed, so it receives message 23402 for the
        // new contest. That message lists the one book picked in the form, 101.
        SchoolPKMatchInfo pushed = new RecSchoolPKCreateMatchStudent(pupil.waitFor(23402)).matchInfo;
        Assert.Equal(3u, pushed.matchId);
        Assert.Equal(new uint[] { 101 }, pushed.listBooks);
        Assert.Equal(1, pushed.signup);
    }

    [Fact]
    public void ContestFormRefusesBadInput()
    {
        DateTime at = DateTime.Now.AddDays(1);
        teacherCreates(at, false);
        // The first, bookless send is refused. The second send has no book either, but it also
        // carries month 13, and it must report the month.
        until(() => label(popup) == "请选择比赛书目", "the refusal");
        type(create + "WindowCreate/Time/MonthInput", "13");
        click(create + "WindowCreate/ConfirmButton");
        Assert.Equal("无效的月份", label(popup));
    }

    [Fact]
    public void PupilBrowsesHallAndSeesContestBooks()
    {
        openHall();
        // Contest 2 is a grade contest, so its Class column shows only the grade; contest 1 is a
        // class contest. The hall opens on the not-started tab.
        Transform grade = row(2), cls = row(1);
        Assert.Equal("三年级", text(grade, "Class"));
        Assert.Equal("三年级1班", text(cls, "Class"));
        Assert.True(find(hall + "Toggles/Notstarted").GetComponent<UIToggle>().value);
        clickIn(grade, "Book");
        // The book list comes in the popup title, with each title in 《》 and the titles joined by
        // newlines.
        until(() => label(popup).Contains("》"), "the book list");
        Assert.Equal("《龟兔赛跑》\n《狐狸和葡萄》", label(popup));
        click(hall + "BackButton");
        Assert.True(shown("MainPanel"));
    }

    [Fact]
    public void PupilSignsUpAndCancels()
    {
        openHall();
        Transform r = row(1);
        Assert.True(r.Find("SignuiButton").gameObject.activeSelf);
        clickIn(r, "SignuiButton");
        until(() => label(popup) == "报名成功", "the sign-up");
        Assert.Equal("1", text(r, "Count"));
        Assert.True(r.Find("CancelSignuiButton").gameObject.activeSelf);
        // The server's bare "contest" command returns a status text, and the sign-up count there
        // must read 1, matching the row.
        Assert.Contains("contest 1 type 1 class 131 stage 0 state 0 (0,4,2) signed up 1", server.Command("contest"));
        clickIn(r, "CancelSignuiButton");
        until(() => label(popup) == "您已取消报名", "the cancel");
        Assert.Equal("0", text(r, "Count"));
        Assert.True(r.Find("SignuiButton").gameObject.activeSelf);
    }

    // Signs the pupil up in the hall and lets the contest's start (a console command) take it to the match screen.
    void enterContest()
    {
        openHall();
        clickIn(row(1), "SignuiButton");
        until(() => label(popup) == "报名成功", "the sign-up");
        // The first "next" starts contest 1 and moves the signed-up pupil from the hall to the
        // match screen. The wait also needs the first stage's label, not just the panel.
        server.Command("contest 1 next");
        until(() => shown("SchoolPKMatchPanel") && label(match + "Stage/Round1/Bg/Label") == "选拔赛", "the match screen's stages");
    }

    [Fact]
    public void PupilEntersContestFollowsStageAndLeaves()
    {
        enterContest();
        // There are three stage tabs, and at this stage only the first tab's StageButton is shown.
        Assert.Equal(new[] { "选拔赛", "半决赛", "决赛" }, Enumerable.Range(1, 3).Select(i => label(match + "Stage/Round" + i + "/Bg/Label")));
        Assert.True(find(match + "Stage/Round1/StageButton").activeSelf);
        Assert.False(find(match + "Stage/Round2/StageButton").activeSelf);
        click(match + "BookButton");
        Assert.Equal("《龟兔赛跑》", label(popup));
        click(match + "BackButton");
        until(() => shown("SchoolPKHallPanel"), "the hall");
        Assert.False(shown("SchoolPKMatchPanel"));
        // After leaving, contest 1 is listed on the Playing tab with the selection stage as its
        // state.
        click(hall + "Toggles/Playing");
        Assert.Equal("选拔赛", text(row(1), "State"));
    }

    // Taps the right answer of the quiz's question number n.
    void answerRight(int n)
    {
        const string quiz = "UI Root/AnswerPanel/Window/";
        // Waits until the counter starts with the question's number, for example "3/10题" when n =
        // 3, and the mask is hidden, and only then answers.
        until(() => label(quiz + "labelQuestionRemain").StartsWith(n + "/") && !find(quiz + "mask").activeInHierarchy, "question " + n);
        answer(quiz, true);
    }

    // pupil02 signs up as a peer; the pupil signs up, enters, and answers the selection quiz right; the peer
    // scores 50.
    Peer selection()
    {
        Peer other = peer("pupil02");
        // The peer's sign-up is acknowledged by message 13411 before the terminal signs up. The
        // second "next" below opens the selection quiz.
        other.send(new ReqSchoolPKSignup { matchId = 1 });
        other.waitFor(13411);
        enterContest();
        server.Command("contest 1 next");
        until(() => shown("AnswerPanel"), "the selection quiz");
        for (int i = 1; i <= 10; i++)
        {
            answerRight(i);
        }
        // The peer reports 5 right answers. With 10 points for each, that is 50 against the
        // pupil's 10 right for 100. The caller disposes the returned peer.
        other.send(new ReqSchoolPKSelectionEnd { matchId = 1, right = 5 });
        until(() => label(popup) == "您的得分是100", "the score");
        return other;
    }

    [Fact]
    public void PupilPlaysSelectionRound()
    {
        using Peer other = selection();
        until(() => shown("SchoolPKMatchPanel"), "the match screen");
        Transform grid = find("UI Root/SchoolPKMatchPanel/WindowSelection/Student/ScrollView/Grid").transform;
        // Waits for both ranking rows and the peer's score. The pupil's own row comes first with
        // 100, and the peer's row comes second with 50.
        until(() => grid.childCount == 2 && text(grid.GetChild(1), "Score") == "50", "the ranking");
        Assert.Equal("王小明", text(grid.GetChild(0), "Name"));
        Assert.Equal("100", text(grid.GetChild(0), "Score"));
        Assert.Equal("李小红", text(grid.GetChild(1), "Name"));
        // The next "next" ends the selection round, and the pupil is told it passed in first
        // place.
        server.Command("contest 1 next");
        until(() => label(success).StartsWith("恭喜晋级成功"), "the pass");
        Assert.Equal("恭喜晋级成功！目前排名第一!", label(success));
    }

    [Fact]
    public void SelectionTimeRunningOutCountsAnswersGiven()
    {
        enterContest();
        server.Command("contest 1 next");
        until(() => shown("AnswerPanel"), "the selection quiz");
        answerRight(1);
        // Waits 61 seconds, so the quiz time runs out with only one answer given, which is scored
        // as 10.
        wait(61);
        until(() => label(popup).StartsWith("您的得分是"), "the score");
        Assert.Equal("您的得分是10", label(popup));
        Assert.True(shown("SchoolPKMatchPanel"));
    }

    [Fact]
    public void PupilWinsEliminationPk()
    {
        using Peer other = selection();
        // The stages then go in order: the pass notice, the final's tab, the final's pairing, and
        // then the start of the knockout round.
        server.Command("contest 1 next");
        until(() => label(success).StartsWith("恭喜晋级成功"), "the pass");
        server.Command("contest 1 next");
        until(() => shown("SchoolPKMatchPanel") && find(match + "Stage/Round2/StageButton").activeSelf, "the final's tab");
        const string final = "UI Root/SchoolPKMatchPanel/WindowSchedule/Final/";
        until(() => label(final + "P1/Label") + label(final + "P2/Label") == "王小明李小红", "the final's pairing");
        server.Command("contest 1 next");
        // The peer learns the room from message 13431 and must report ready to it before the first
        // question is shown.
        RecSchoolPKEliminationBegin begin = new RecSchoolPKEliminationBegin(other.waitFor(13431));
        other.send(new ReqMatchReady { userID = other.userID, roomID = begin.roomId });
        const string pk = "UI Root/Pvp11Panel/Window/";
        until(() => shown("Pvp11Panel") && label(pk + "Round") == "1/5题", "the first question");
        for (ushort i = 1; i <= 5; i++)
        {
            // index copies i for the lambda, because a for loop's variable is one variable shared
            // by every iteration.
            ushort index = i;
            // Also stops waiting if the PK panel has closed, so an early end does not stall the
            // loop.
            until(() => label(pk + "Round") == index + "/5题" || !shown("Pvp11Panel"), "question " + i);
            // The peer answers each of the five questions with right = -1, while the terminal taps
            // nothing, and the pupil is expected to be crowned champion.
            other.send(new ReqAnswer { userID = other.userID, roomID = begin.roomId, questionIndex = i, right = -1 });
        }
        until(() => shown("SchoolPKMatchPanel"), "the match screen");
        until(() => label(success).Contains("冠军"), "the champion");
        Assert.Equal("恭喜三年级1班王小明同学获得班级赛冠军", label(success));
        Assert.Empty(Host.errors);
        // After the final, the server's status must show contest 1 at stage 2, state 4.
        Assert.Contains("contest 1 type 1 class 131 stage 2 state 4", server.Command("contest"));
    }

    // pupil01 signed up at another terminal; this one has none of the contest's books when the selection begins.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SelectionDownloadsMissingBookFirst(bool inHall)
    {
        // The using block closes this connection before the terminal logs in as the same pupil, so
        // the sign-up was made at another terminal.
        using (Peer before = peer("pupil01"))
        {
            before.send(new ReqSchoolPKSignup { matchId = 1 });
            before.waitFor(13411);
        }
        // inHall true keeps the pupil in the hall, showing contest 1, when the contest starts.
        // false leaves the pupil on the main screen.
        if (inHall)
        {
            openHall();
            row(1);
            server.Command("contest 1 next");
            until(() => shown("SchoolPKMatchPanel"), "the match screen");
        }
        else
        {
            login("pupil01");
            server.Command("contest 1 next");
        }
        // This "next" opens the selection quiz, which must come up although the terminal has none
        // of the contest's books. Answering must then run without logged errors.
        server.Command("contest 1 next");
        until(() => shown("AnswerPanel"), "the selection quiz");
        answerRight(1);
        Assert.Equal("1/10题", label("UI Root/AnswerPanel/Window/labelQuestionRemain"));
        Assert.Empty(Host.errors);
    }

    // pupil02 and pupil03 reach the final; pupil01, who did not sign up, looks at the selection ranking meanwhile.
    [Fact]
    public void ChampionCrownedWhileSelectionShown()
    {
        using Peer a = peer("pupil02"), b = peer("pupil03");
        // Both peers sign up, while the terminal's pupil does not.
        foreach (Peer p in new[] { a, b })
        {
            p.send(new ReqSchoolPKSignup { matchId = 1 });
            p.waitFor(13411);
        }
        openHall();
        row(1);
        server.Command("contest 1 next");
        until(() => shown("SchoolPKMatchPanel") && label(match + "Stage/Round1/Bg/Label") == "选拔赛", "the match screen");
        server.Command("contest 1 next");
        // The peers score 5 and 4 right, and each score is acknowledged by message 13422.
        a.send(new ReqSchoolPKSelectionEnd { matchId = 1, right = 5 });
        b.send(new ReqSchoolPKSelectionEnd { matchId = 1, right = 4 });
        a.waitFor(13422);
        b.waitFor(13422);
        // Three more steps bring the contest to the final, whose tab appears on the terminal.
        for (int i = 0; i < 3; i++)
        {
            server.Command("contest 1 next");
        }
        until(() => find(match + "Stage/Round2/StageButton").activeSelf, "the final's tab");
        // The pupil switches back to the selection ranking before the last "next" ends the
        // contest, and the end must still show without errors.
        click(match + "Stage/Round1/StageButton");
        server.Command("contest 1 next");
        until(() => label(match + "Title") == "比赛已结束", "the contest's end");
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PupilSeesContestRankings()
    {
        using Peer other = peer("pupil02");
        other.send(new ReqSchoolPKSignup { matchId = 1 });
        other.waitFor(13411);
        // Without the terminal, two steps start the contest and open the selection. The peer waits
        // for message 13421 before it reports 5 right, a score of 50.
        server.Command("contest 1 next");
        server.Command("contest 1 next");
        other.waitFor(13421);
        other.send(new ReqSchoolPKSelectionEnd { matchId = 1, right = 5 });
        other.waitFor(13422);
        openHall();
        click(hall + "RankButton");
        const string rank = "UI Root/SchoolPKHallPanel/WindowRank/";
        Transform grid = find(rank + "ScrollView/Grid").transform;
        // The class tab shows one row, first place with the 金 crown and no Name. The Player tab
        // reuses the same row and shows the peer's name.
        until(() => grid.childCount == 1 && grid.GetChild(0).gameObject.activeSelf, "the class ranking");
        Transform first = grid.GetChild(0);
        Assert.Equal("50", text(first, "Score"));
        Assert.Equal("金", first.Find("Crown").GetComponent<UISprite>().spriteName);
        Assert.False(first.Find("Name").gameObject.activeSelf);
        click(rank + "Toggles2/Player");
        until(() => first.Find("Name").gameObject.activeSelf, "the pupil ranking");
        Assert.Equal("李小红", text(first, "Name"));
        click(rank + "BackButton");
        until(() => shown("SchoolPKHallPanel"), "the hall");
    }

    [Fact]
    public void PupilAnswersInInterSchoolRoom()
    {
        login("pupil01");
        // The console command puts the logged-in pupil into an inter-school room. Its first
        // question must be open and unmasked before the pupil answers.
        server.Command("interschool 101");
        const string room = "UI Root/InterscholasticRoomPanel/Window/";
        until(() => shown("InterscholasticRoomPanel") && label(room + "Round") == "1/10题" && !find(room + "Mask").activeInHierarchy, "the first question");
        Assert.Equal("阳光小学", label(room + "SchoolLeft/Name"));
        Assert.Equal("明德小学", label(room + "SchoolRight/Name"));
        answer(room + "Question/", true);
        // A right answer gives the left school 1 point, and the right school stays at 0 until the
        // second question.
        until(() => label(room + "SchoolLeft/Score") == "1", "the school's point");
        Assert.Equal("0", label(room + "SchoolRight/Score"));
        until(() => label(room + "Round") == "2/10题", "the next question");
    }

    [Fact]
    public void SixthPupilOnlyWatchesInterSchoolRoom()
    {
        // pupil06 is not among the left school's five player slots, so a second after the first
        // question the mask must still be up.
        login("pupil06");
        server.Command("interschool 101");
        const string room = "UI Root/InterscholasticRoomPanel/Window/";
        until(() => shown("InterscholasticRoomPanel") && label(room + "Round") == "1/10题", "the first question");
        wait(1);
        Assert.True(find(room + "Mask").activeInHierarchy);
        Assert.DoesNotContain("赵小燕", Enumerable.Range(1, 5).Select(i => label(room + "SchoolLeft/Player/P" + i + "/Name")));
    }

    // On one terminal pupil01 plays a room and logs out; pupil06, no player of the next room, only watches it.
    [Fact]
    public void WatcherAfterPlayerOnSameTerminal()
    {
        login("pupil01");
        server.Command("interschool 101");
        const string room = "UI Root/InterscholasticRoomPanel/Window/";
        until(() => shown("InterscholasticRoomPanel") && label(room + "Round") == "1/10题" && !find(room + "Mask").activeInHierarchy, "the first question");
        // The player leaves the room and logs out, confirming in the dialog, before pupil06 logs
        // in on the same terminal.
        click(room + "BackButton");
        click("UI Root/MainPanel/Window/btnLogout");
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        until(() => shown("LoginPanel"), "the login screen");
        login("pupil06");
        server.Command("interschool 101");
        until(() => shown("InterscholasticRoomPanel") && label(room + "Round") == "1/10题", "the next room's first question");
        // The mask still up a second later shows that the earlier player's login did not make
        // pupil06 a player.
        wait(1);
        Assert.True(find(room + "Mask").activeInHierarchy);
    }
}
