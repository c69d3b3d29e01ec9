using System.IO;
using System.Linq;
using System.Threading;
using BookGame;
using UnityEngine;
using Xunit;

// J6 chapter challenge (questions answered by tapping, the answers read from the books' question.xml), J7 exam.
public class QuizTests : LibraryTest
{
    const string chapters = "UI Root/ChapterPanel/Window/", quiz = "UI Root/AnswerPanel/Window/",
        result = "UI Root/ResultPanel/Window/", exam = "UI Root/ExamPanel/Window/";

    // Answers the quiz's next question as a pupil does, right or wrong.
    int asked;
    void answer(bool right)
    {
        asked++;
        until(() => label(quiz + "labelQuestionRemain").StartsWith(asked + "/") && !active(quiz + "mask"), "question " + asked);
        answer(quiz, right);
    }

    // Opens the book's chapters from its window and taps a chapter (1-based).
    void openChapter(string book, int chapter)
    {
        openLibrary();
        openBook(book);
        click(books + "windowBook/btnAnswer");
        until(() => shown("ChapterPanel"), "the chapters");
        click(chapters + "gridChapter/Cell0/cell" + (chapter - 1));
    }

    void play(int wrong)
    {
        until(() => shown("AnswerPanel"), "the quiz");
        for (int i = 0; i < 10; i++)
        {
            answer(i >= wrong);
        }
        until(() => shown("ResultPanel"), "the result");
    }

    [Fact]
    public void PupilPassesChapterWithThreeStars()
    {
        login("pupil03");
        openChapter("龟兔赛跑", 2);
        play(0);
        Assert.Equal("[闯关成功]", NGUIHost.Describe(find(result + "spriteTitle")));
        Assert.Equal("三星", find(result + "spriteWin").GetComponent<UISprite>().spriteName);
        Assert.Equal("太棒了！", label(result + "labelEvaluate"));
        Assert.Equal("35", label(result + "labelGold"));   // 10 right, 5 quick, 10 first today, 2 more stars x 5
        Assert.Equal("张小刚", label(result + "myRankCell/Name"));
        Assert.Equal("三星", find(result + "myRankCell/Star").GetComponent<UISprite>().spriteName);
        click(result + "btnContinue");
        until(() => shown("ChapterPanel"), "the chapters");
        Assert.Equal("4/6", label(chapters + "labelChapterStar"));
        Assert.True(active(chapters + "gridChapter/Cell0/cell1/star31"));
    }

    // Stars come from the right answers: 7 right give two, 5 right fail.
    [Theory]
    [InlineData(3, "二星", true)]
    [InlineData(5, null, false)]
    public void WrongAnswersLowerStars(int wrong, string stars, bool win)
    {
        login("pupil05");
        openChapter("龟兔赛跑", 1);
        play(wrong);
        Assert.Equal(win ? "[闯关成功]" : "[闯关失败]", NGUIHost.Describe(find(result + "spriteTitle")));
        Assert.Equal(stars, NGUIHost.Describe(find(result + "spriteWin"))?.Trim('[', ']'));
        Assert.Equal(win ? null : "答对的题目太少了，再来一次吧！", NGUIHost.Describe(find(result + "labelLoseSmall")));
    }

    [Fact]
    public void LockedChapterLeadsToTheOneBefore()
    {
        login("pupil05");
        openChapter("龟兔赛跑", 2);
        Assert.True(active(chapters + "gridChapter/Cell0/cell1/locked1"));
        Assert.Equal("您还未解锁该关卡，需要先通关之前的关卡。是否直接进入之前的关卡进行闯关？", popup());
        Assert.False(shown("AnswerPanel"));
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        until(() => shown("AnswerPanel"), "chapter 1");
        answer(true);
        Assert.Contains(label(quiz + "labelQuestion"), questions.Where(q => (string)q.Parent.Attribute("book") == "101" && (string)q.Attribute("chapter") == "1").Select(q => q.Element("text").Value));
    }

    // Three rounds out of time, replayed from the result, freeze the chapter.
    [Fact]
    public void ThreeTimeOutsFreezeChapter()
    {
        const string popup2 = "Download/Anchor/ConfirmPanel2/Window/Title2";
        login("pupil05");
        openChapter("龟兔赛跑", 1);
        for (int round = 0; round < 3; round++)
        {
            if (round > 0) click(result + "btnReplay");
            until(() => shown("AnswerPanel"), "the quiz");
            wait(125);
            until(() => shown("ResultPanel"), "the result");
            Assert.Equal("时间到了，再来一次吧！", label(result + "labelLoseSmall"));
        }
        click(result + "btnReplay");
        until(() => active(popup2), "the refusal");
        Assert.StartsWith("请在", label(popup2));
        Assert.True(shown("ResultPanel"));
        click(result + "btnContinue");
        until(() => shown("ChapterPanel"), "the chapters");
        Assert.EndsWith("秒", label(chapters + "gridChapter/Cell0/cell0/cd0"));
        click(chapters + "gridChapter/Cell0/cell0");
        Assert.Equal("您已连续三次闯关失败，本关被冻结。", label(popup2));
        Assert.False(shown("AnswerPanel"));
    }

    // A chapter holding fewer questions than a round asks leaves the chapters shown; another chapter plays.
    [Fact]
    public void ShortChapterKeepsChapters()
    {
        string file = Path.Combine(dir, "server", "www", "book", "101", "question.xml");
        File.WriteAllLines(file, File.ReadAllLines(file).Where(l => !l.Contains("id=\"10120\"")));
        login("pupil03");
        openChapter("龟兔赛跑", 2);
        Thread.Sleep(300);   // the server's reply
        wait(1);
        Assert.True(shown("ChapterPanel"));
        Assert.False(shown("AnswerPanel"));
        click(chapters + "gridChapter/Cell0/cell0");
        until(() => shown("AnswerPanel"), "chapter 1");
    }

    // An answer in the last second: the time runs out before the next question, and none follows the result.
    [Fact]
    public void NoQuestionAfterTimeOut()
    {
        login("pupil05");
        openChapter("龟兔赛跑", 1);
        until(() => label(quiz + "labelQuestionRemain") == "1/10题", "the first question");
        until(() => label(quiz + "labelTime") == "00:01", "the last seconds");
        wait(0.7f);
        answer(true);
        until(() => shown("ResultPanel"), "the result");
        wait(1.5f);
        Assert.Equal("1/10题", label(quiz + "labelQuestionRemain"));
        Assert.Equal("", label(quiz + "labelQuestion"));
    }

    // The four options of a choice question come in any order: over ten rounds (30 such questions, 180 pairs of
    // options) about half the pairs show reversed from the book's order (90); a biased shuffle keeps most in order.
    [Fact]
    public void ChoiceOptionsShuffledEvenly()
    {
        login("pupil05");
        openChapter("龟兔赛跑", 1);
        int reversed = 0;
        for (int round = 0; round < 10; round++)
        {
            if (round > 0) click(result + "btnReplay");
            asked = 0;
            until(() => shown("AnswerPanel"), "the quiz");
            for (int i = 0; i < 10; i++)
            {
                answer(true);
                if (active(quiz + "choice/winChoice"))
                {
                    var a = questions.First(q => (string)q.Parent.Attribute("book") == "101" && q.Element("text").Value == label(quiz + "labelQuestion")).Elements("a").Select(x => x.Value).ToList();
                    int[] at = Enumerable.Range(0, 4).Select(c => a.IndexOf(label(quiz + "choice/winChoice/" + c + "/choiceCell" + c))).ToArray();
                    reversed += Enumerable.Range(0, 4).Sum(x => Enumerable.Range(x + 1, 3 - x).Count(y => at[x] > at[y]));
                }
            }
            until(() => shown("ResultPanel"), "the result");
        }
        Assert.True(reversed >= 54, reversed + " of 180 pairs reversed");
    }

    // The main screen's shortcut to the book last played, and back to the main screen from the result.
    [Fact]
    public void LastBookShortcutReopensChapters()
    {
        login("pupil05");
        click("UI Root/MainPanel/Window/btnLastAnswer");
        Assert.Equal("小朋友，你还没有过答题记录哦", popup());
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        openChapter("龟兔赛跑", 1);
        until(() => shown("AnswerPanel"), "the quiz");
        wait(125);
        until(() => shown("ResultPanel"), "the result");
        click(result + "btnBack");
        Assert.True(shown("MainPanel"));
        click("UI Root/MainPanel/Window/btnLastAnswer");
        until(() => shown("ChapterPanel"), "the chapters");
        Assert.Equal("龟兔赛跑", label(chapters + "labelBookName"));
    }

    // Exam 1 is open for grade 3 of school 1, exam 2 opens tomorrow; 10 questions give 10 points each.
    [Theory]
    [InlineData(0, "100", "不可思议，你是天才中的天才！")]
    [InlineData(3, "70-79", "优秀的孩子！下次继续加油！")]
    public void PupilSitsOpenExam(int wrong, string head, string comment)
    {
        login("pupil01");
        click("UI Root/MainPanel/Window/btnExamine");
        until(() => shown("ExamPanel"), "the exams");
        wait(1);
        Transform grid = find(exam + "gridExam").transform;
        Assert.Equal(2, grid.childCount);
        Assert.False(NGUIHost.Click(grid.GetChild(1).Find("btnStart").gameObject), "an exam not yet open starts");
        Assert.StartsWith("23:59:", grid.GetChild(1).Find("labelCountdown").GetComponent<UILabel>().text);
        Assert.True(NGUIHost.Click(grid.GetChild(0).Find("btnStart").gameObject));
        until(() => shown("AnswerPanel"), "the exam questions");
        Assert.Equal("10:00", label(quiz + "labelTime"));
        for (int i = 0; i < 10; i++)
        {
            answer(i >= wrong);
        }
        until(() => active("UI Root/ExamPanel/windowResult"), "the exam result");
        Assert.Equal(head, find("UI Root/ExamPanel/windowResult/spriteHead").GetComponent<UISprite>().spriteName);
        Assert.Equal(comment, label("UI Root/ExamPanel/windowResult/labelBook"));
        Assert.Equal(wrong == 0, active("UI Root/ExamPanel/windowResult/go100"));
        click("UI Root/ExamPanel/windowResult/btnResultBack");
        Assert.True(shown("MainPanel"));
    }
}
