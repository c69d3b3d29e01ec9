/*
 * Drives the logged-in client through the bag, mall, rankings, profile, reading bank, notice and
 * reading-task screens of the main scene, checking labels and widget states. Panels are opened
 * from main-screen buttons through open, which waits for the panel and then a short delay so its
 * widgets are filled. Gold and item changes are checked against both the client's data and the
 * labels. Ranking tests wait for the library to load first. The notice and task tests use
 * server.Command to push new data and then wait for the main screen's badge to come back.
 */
using System.Linq;
using BookGame;
using UnityEngine;
using Xunit;

// J9-J15: bag, mall, rankings, another pupil's profile, reading bank, notices, reading tasks.
// The main scene as the app loads it ("sxlm"), so that the avatar's bundle is there.
public class ProfileTests : GameTest
{
    const string main = "UI Root/MainPanel/Window/";
    const string bag = "UI Root/BagPanel/Window/";
    const string mall = "UI Root/MallPanel/Window/";
    const string rank = "UI Root/RankPanel/Window/";

    public ProfileTests() : base("sxlm")
    {
    }

    /// <summary>
    /// Both the item itself and all of its parents must be active.
    /// </summary>
    static bool active(string path) => GameObject.Find(path).activeInHierarchy;

    // Whether the screen shows a button's new-item badge.
    static bool badge(string button) => NGUIHost.Describe(GameObject.Find(main + button + "/RedPoint")) == "[RedPoint]";

    // Opens a panel from the main screen; its widgets start on the frame after it shows.
    void open(string button, string panel)
    {
        click(main + button);
        until(() => shown(panel), panel);
        // The 0.2 s wait covers the frame after the panel shows, when its widgets start.
        wait(0.2f);
    }

    /// <summary>
    /// Returns the i-th child of the grid in hierarchy order, the row order the tests index by.
    /// </summary>
    static Transform row(string grid, int i) => find(grid).transform.GetChild(i);

    static string text(Transform t, string child) => t.Find(child).GetComponent<UILabel>().text;

    [Fact]
    public void PupilChoosesPetInBag()
    {
        login("pupil01");
        open("btnBag", "BagPanel");
        // Opens with 300 gold. Choosing and using the first pet waits until the client's pet id is
        // 8 and the pet's clone appears under Child.
        Assert.Equal("300", label(bag + "labelGold"));
        click(bag + "togglePet");
        click(bag + "bagCell0");
        Assert.Equal("宠物拉布拉多", label(bag + "labelDesc"));
        click(bag + "btnUse");
        until(() => Global.userData.pet == 8, "the pet");
        Assert.Equal("拉布拉多(Clone)", GameObject.Find("Child/拉布拉多(Clone)")?.name);
    }

    [Fact]
    public void BagUseWithoutChoiceAsksForOne()
    {
        login("pupil01");
        open("btnBag", "BagPanel");
        // Using with nothing chosen only shows a prompt.
        click(bag + "btnUse");
        Assert.Equal("请选择服装", popup());
    }

    [Fact]
    public void PupilBuysClothesInMall()
    {
        login("pupil01");
        open("btnMall", "MallPanel");
        click(mall + "mallCell2");
        Assert.Equal("200", label(mall + "labelPrice"));
        click(mall + "btnBuy");
        // Buying the 200-gold item leaves 300 - 200 = 100. The bought mark replaces the buy
        // button, and the bag shows the same gold and the new suit in its second cell.
        until(() => label(mall + "labelGold") == "100", "the gold left");
        Assert.True(active(mall + "goHasbuy"));
        Assert.False(active(mall + "btnBuy"));
        click(mall + "btnBack");
        open("btnBag", "BagPanel");
        Assert.Equal("100", label(bag + "labelGold"));
        Assert.Equal("男小书童套装", find(bag + "bagCell1/Icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void MallRefusesWithoutEnoughGold()
    {
        login("pupil01");
        open("btnMall", "MallPanel");
        click(mall + "mallCell0");
        Assert.Equal("500", label(mall + "labelPrice"));
        click(mall + "btnBuy");
        // A 500-gold item against 300 gold is refused, and both the gold and the buy button stay
        // as they were.
        until(() => popup() == "金币不足", "the refusal");
        Assert.Equal("300", label(mall + "labelGold"));
        Assert.True(active(mall + "btnBuy"));
    }

    [Fact]
    public void MallPagesThroughEachKind()
    {
        login("pupil01");
        open("btnMall", "MallPanel");
        // Three pages, with no previous-page button on the first. Switching to the pet tab starts
        // its own paging at 1/2.
        Assert.Equal("1/3", label(mall + "labelPage"));
        Assert.False(active(mall + "btnLastPage"));
        click(mall + "btnNextPage");
        Assert.Equal("2/3", label(mall + "labelPage"));
        Assert.Equal("男大先知套装", find(mall + "mallCell0/Icon").GetComponent<UISprite>().spriteName);
        click(mall + "togglePet");
        Assert.Equal("1/2", label(mall + "labelPage"));
        Assert.Equal("赛亚人", find(mall + "mallCell0/Icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void PupilSeesClassAndGradeRankings()
    {
        login("pupil01");
        // Waits for the library before opening the ranking.
        until(() => BooksPanel.instance.library.Count > 0, "the library");
        open("btnRank", "RankPanel");
        until(() => active(rank + "rankCell0"), "the class ranking");
        Assert.Equal(new[] { "李小红", "王小明", "张小刚", "陈小丽" }, new[] { 0, 1, 2, 3 }.Select(i => label(rank + "rankCell" + i + "/Name")));
        // The class ranking fills four rows. The grade ranking is awaited by a fifth row becoming
        // active.
        Assert.False(active(rank + "rankCell4"));
        click(rank + "toggleGrade");
        until(() => active(rank + "rankCell4"), "the grade ranking");
        Assert.Equal("赵小燕", label(rank + "rankCell2/Name"));
        Assert.Equal("三年级2班", label(rank + "rankCell2/Class"));
        click(rank + "btnBack");
        Assert.True(shown("MainPanel"));
    }

    [Fact]
    public void EmptyNextRankPageKeepsRows()
    {
        login("pupil01");
        until(() => BooksPanel.instance.library.Count > 0, "the library");
        open("btnRank", "RankPanel");
        until(() => active(rank + "rankCell0"), "the class ranking");
        click(rank + "btnNextPage");
        // Stepping to a next page that has no rows moves the page back to 1 and keeps the earlier
        // rows on screen.
        until(() => RankPanel.instance.page == 1, "the page stepped back");
        Assert.Equal("李小红", label(rank + "rankCell0/Name"));
        Assert.True(active(rank + "rankCell3"));
    }

    [Fact]
    public void SpecialSchoolPupilGetsSpecialRankingAndNoReadingBank()
    {
        login("special01");
        click(main + "btnReadBank");
        // This school's reading bank only shows a prompt, which is confirmed before the ranking
        // opens.
        Assert.Equal("该功能近期上线，敬请期待", popup());
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        const string rank1 = "UI Root/RankPanel1/Window/";
        open("btnRank", "RankPanel1");
        until(() => active(rank1 + "rankCell0"), "the class ranking");
        // The rank summary embeds NGUI colour tags around both numbers: 2 entrants and rank 1.
        Assert.Equal("当前共有[ff0000ff]2[-]人入榜，您排在第[ff0000ff]1[-]位", label(rank1 + "labelRank"));
        click(rank1 + "toggleGrade");
        // A non-empty class label on the second row shows that the grade ranking has loaded.
        until(() => label(rank1 + "rankCell1/Class") != "", "the grade ranking");
        Assert.Equal("林小芳", label(rank1 + "rankCell1/Name"));
        // This school's ranking panel is used instead of RankPanel.
        Assert.False(shown("RankPanel"));
    }

    [Fact]
    public void TrialSchoolRankingShowsStrongestPupil()
    {
        const string sc = "UI Root/RankPanelSC/Window/";
        login("mingde02");
        open("btnRank", "RankPanelSC");
        until(() => label(sc + "Strongest/Detal/Name") != "", "the ranking");
        Assert.Equal("周小杰", label(sc + "Strongest/Detal/Name"));
        // The trial school's panel reports the pupil's own place as second. Its first list row
        // opens the strongest pupil's profile.
        Assert.Equal("第2名", label(sc + "RankLabel"));
        Assert.True(NGUIHost.Click(row(sc + "RankList/Grid", 0).gameObject));
        until(() => active("UI Root/UserInfoPanel/Window"), "the strongest pupil's profile");
        Assert.Equal("周小杰", label("UI Root/UserInfoPanel/Window/labelName"));
    }

    [Fact]
    public void PupilOpensClassmateProfileFromRanking()
    {
        login("pupil02");
        until(() => BooksPanel.instance.library.Count > 0, "the library");
        open("btnRank", "RankPanel");
        until(() => active(rank + "rankCell1"), "the class ranking");
        click(rank + "rankCell1");
        const string info = "UI Root/UserInfoPanel/Window/";
        // The profile opens over the ranking, and backing out closes it while leaving RankPanel
        // shown.
        until(() => active(info), "the profile");
        Assert.Equal("王小明", label(info + "labelName"));
        Assert.Equal("三年级1班", label(info + "labelGrade"));
        Assert.Equal("5", label(info + "labelStar"));
        Assert.Equal("龟兔赛跑", label(info + "labelRecentlyPassedBook"));
        click(info + "btnBack");
        Assert.False(active(info));
        Assert.True(shown("RankPanel"));
    }

    [Fact]
    public void PupilBrowsesReadingBank()
    {
        login("pupil01");
        open("btnReadBank", "ReadBankPanel");
        Transform first = row("UI Root/ReadBankPanel/Window/gridBook", 0);
        Assert.Equal(new[] { "龟兔赛跑", "三年级", "3000字" }, new[] { "Name", "Grade", "Word" }.Select(c => text(first, c)));
        // Checks the first book's name, grade and word count, then that the bank lists three
        // books.
        Assert.Equal(3, find("UI Root/ReadBankPanel/Window/gridBook").transform.childCount);
    }

    [Fact]
    public void PupilReadsNoticeAndNewOneLightsRedPoint()
    {
        login("pupil01");
        Assert.True(badge("btnNotice"));
        open("btnNotice", "NoticePanel");
        Transform first = row("UI Root/NoticePanel/Window/gridNotice", 0);
        Assert.Equal("新书《狐狸和葡萄》已经上架，快去阅读吧！", text(first, "Note"));
        // The first notice is marked new until tapped. After backing out, the main screen's badge
        // is off.
        Assert.True(first.Find("New").gameObject.activeSelf);
        click("UI Root/NoticePanel/Window/gridNotice/" + first.name);
        Assert.False(first.Find("New").gameObject.activeSelf);
        click("UI Root/NoticePanel/Window/btnBack");
        Assert.False(badge("btnNotice"));
        open("btnNotice", "NoticePanel");
        // Reopening rebuilds the list, so the first notice's mark staying off shows the read state
        // came back from the server.
        until(() => !row("UI Root/NoticePanel/Window/gridNotice", 0).Find("New").gameObject.activeSelf, "the notice read on the server");
        click("UI Root/NoticePanel/Window/btnBack");
        // A notice pushed through the server command turns the badge back on while the main screen
        // is shown.
        server.Command("notice 1 明天放假");
        until(() => badge("btnNotice"), "the red point");
    }

    [Fact]
    public void PupilOpensReadingTaskBook()
    {
        login("pupil01");
        Assert.True(badge("btnReadTask"));
        open("btnReadTask", "ReadTaskPanel");
        Transform task = row("UI Root/ReadTaskPanel/Window/gridTask", 0);
        // The task row shows name, time and state. Tapping it opens the book's chapters, and
        // backing out clears the badge.
        Assert.Equal(new[] { "狐狸和葡萄", "20分钟", "未完成" }, new[] { "Name", "Time", "State" }.Select(c => text(task, c)));
        Assert.True(NGUIHost.Click(task.gameObject));
        until(() => shown("ChapterPanel"), "the chapters");
        click("UI Root/ChapterPanel/Window/btnBack");
        until(() => shown("ReadTaskPanel"), "the tasks again");
        click("UI Root/ReadTaskPanel/Window/btnBack");
        Assert.False(badge("btnReadTask"));
        server.Command("task 131 101");
        // A task pushed through the server command brings the badge back.
        until(() => badge("btnReadTask"), "the red point");
    }
}


