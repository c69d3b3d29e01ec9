using System.IO;
using System.Linq;
using System.Threading;
using BookGame;
using UnityEngine;
using Xunit;

// The library: opening it from the main screen and a book from it.
public abstract class LibraryTest : GameTest
{
    protected const string books = "UI Root/BooksPanel/Window/";

    protected static string cell(int i) => books + "bookCells" + i;

    protected static bool active(string path) => find(path).activeInHierarchy;

    // Waits for the book list the login asked for (a tap before it asks again and opens on the reply), taps the library, waits for the covers.
    protected void openLibrary()
    {
        until(() => BooksPanel.instance.library.Count > 0, "the book list");   // as the main screen settles after login
        click("UI Root/MainPanel/Window/btnEnter");
        until(() => Enumerable.Range(0, 6).All(i => !active(cell(i)) || find(cell(i) + "/Cover").GetComponent<UITexture>().mainTexture != null), "the covers");
    }

    protected void openBook(string name)
    {
        click(Enumerable.Range(0, 6).Select(cell).First(c => active(c) && label(c + "/Name") == name));
        Assert.True(active(books + "windowBook"));
    }
}

// J4 browse, search and view books (with the book cache), J5 favourites.
public class BookTests : LibraryTest
{
    [Fact]
    public void PupilBrowsesLibraryAndViewsBook()
    {
        login("pupil01");
        openLibrary();
        Assert.Equal(new[] { "寓言两则", "龟兔赛跑" }, new[] { label(cell(0) + "/Name"), label(cell(1) + "/Name") });
        Assert.False(active(cell(2)));
        click(books + "goToggleNormal/toggleBookType4");
        Assert.Equal("龟兔赛跑", label(cell(0) + "/Name"));
        Assert.False(active(cell(1)));
        openBook("龟兔赛跑");
        Assert.Equal("伊索", label(books + "windowBook/labelBookAuthor"));
        Assert.Equal("李老师", label(books + "windowBook/labelQuestionMaker1"));
        click(books + "windowBook/btnDesc");
        Assert.Contains("乌龟进行了一场赛跑", label(books + "windowBook/windowDesc/labelDesc"));
    }

    // A tap on the library before the book list has come asks for it and opens the library when it comes.
    [Fact]
    public void LibraryOpensOnTapBeforeBookList()
    {
        login("pupil01");
        Assert.Empty(BooksPanel.instance.library);
        click("UI Root/MainPanel/Window/btnEnter");
        until(() => shown("BooksPanel") && label(cell(0) + "/Name") == "寓言两则", "the library");
    }

    // Taps the library while a book file on the server is broken or missing; once the game has logged the failure,
    // the file is put right.
    void enterWhileFileBroken(string book, string name, string content, string log)
    {
        string file = Path.Combine(dir, "server", "www", "book", book, name);
        byte[] good = File.ReadAllBytes(file);
        if (content == null) File.Delete(file); else File.WriteAllText(file, content);
        ManualResetEventSlim seen = new ManualResetEventSlim();
        Application.LogCallback hook = (text, stack, type) => { if (text.StartsWith(log)) seen.Set(); };
        Application.logMessageReceivedThreaded += hook;
        try
        {
            until(() => BooksPanel.instance.library.Count > 0, "the book list");
            click("UI Root/MainPanel/Window/btnEnter");
            until(() => seen.IsSet, "the failure");
        }
        finally
        {
            Application.logMessageReceivedThreaded -= hook;
        }
        File.WriteAllBytes(file, good);
    }

    // B9: a book file that comes cut short once is fetched again, and the book is shown.
    [Fact]
    public void BrokenBookFileIsFetchedAgain()
    {
        login("pupil01");
        enterWhileFileBroken("101", "book.xml", "<book id=\"101\"", "downloadBook 101 error");
        until(() => find(cell(1) + "/Cover").GetComponent<UITexture>().mainTexture != null, "the cover");
        openBook("龟兔赛跑");
        Assert.Equal("伊索", label(books + "windowBook/labelBookAuthor"));
    }

    // B9: a cover missing on the server for a while is fetched when the pupil opens the library again.
    [Fact]
    public void MissingCoverIsFetchedOnNextVisit()
    {
        login("pupil01");
        enterWhileFileBroken("102", "cover.jpg", null, "httpResponse error");
        wait(1);
        click(books + "btnBack");
        openLibrary();
        openBook("寓言两则");
    }

    [Fact]
    public void SpecialSchoolBookshelfListsLibrary()
    {
        login("special01");
        openLibrary();
        Assert.True(active(books + "goToggleSpecial/toggleLibrary"));
        Assert.True(find(books + "goToggleSpecial/toggleLibrary").GetComponent<UIToggle>().value);
        Assert.Equal(BooksPanel.instance.library.Count, Enumerable.Range(0, 6).Count(i => active(cell(i)) && label(cell(i) + "/Name") != ""));
    }

    [Fact]
    public void SearchFindsBookByName()
    {
        login("pupil01");
        openLibrary();
        type(books + "inputSearch", "小猫");
        click(books + "btnSearch");
        Assert.Equal("未找到匹配图书", popup());
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        Assert.Equal("", find(books + "inputSearch").GetComponent<UIInput>().value);
        type(books + "inputSearch", "葡萄");
        click(books + "btnSearch");
        Transform found = find(books + "windowSearch/gridSearch").transform;
        Assert.Equal(1, found.childCount);
        until(() => found.GetChild(0).Find("Cover").GetComponent<UITexture>().mainTexture != null, "the cover");
        Assert.True(NGUIHost.Click(found.GetChild(0).gameObject));
        Assert.False(active(books + "windowSearch"));
        Assert.Equal("狐狸和葡萄", label(books + "windowBook/labelBookName"));
    }

    // The downloaded books are kept (PlayerPrefs "books") and read from disk after a restart.
    [Fact]
    public void DownloadedBooksStayAfterRestart()
    {
        login("pupil01");
        openLibrary();
        foreach (string id in new[] { "101", "102" })
        {
            Directory.Delete(Path.Combine(dir, "server", "www", "book", id), true);
        }
        restart();
        until(() => shown("MainPanel"), "the main screen (a private device logs in by itself)");
        openLibrary();
        openBook("龟兔赛跑");
        Assert.Equal("伊索", label(books + "windowBook/labelBookAuthor"));
    }

    [Fact]
    public void PupilCollectsAndUncollectsBook()
    {
        login("pupil01");
        openLibrary();
        openBook("龟兔赛跑");
        Assert.Equal("收藏", label(books + "windowBook/labelCollect"));
        click(books + "windowBook/btnCollect");
        until(() => popup() == "收藏成功", "collected");
        Assert.False(active(books + "windowBook"));
        click(books + "goToggleNormal/toggleCollect");
        Assert.Equal("龟兔赛跑", label(cell(0) + "/Name"));
        Assert.False(active(cell(1)));
        openBook("龟兔赛跑");
        Assert.Equal("取消收藏", label(books + "windowBook/labelCollect"));
        click(books + "windowBook/btnCollect");
        until(() => popup() == "取消收藏成功", "uncollected");
        Assert.False(active(cell(0)));
    }
}
