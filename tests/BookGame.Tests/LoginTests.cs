/*
 * Covers the login screen and the session that follows it. Pupils, teachers, trial users and
 * camera logins are tested, along with commands typed as passwords, the technician console,
 * password changes, logout and quitting. Further tests cover reconnecting, freezing, and the
 * daily, idle and rest-break limits. Most tests steer the limits through server config commands
 * before login. Device settings are written to PlayerPrefs and then take effect through restart().
 * Time-based rules are checked by running game time forward with wait or Host.Tick instead of real
 * time.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BookGame;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    /// <summary>
    /// The one confirm button of the shared popup, used by the logout, quit, limit and reconnect
    /// prompts.
    /// </summary>
    const string confirm = "Download/Anchor/ConfirmPanel/Window/ConfirmButton";

    public LoginTests() : base("sxlm")
    {
    }

    /// <summary>
    /// Unlike shown, this takes any object path; when the object is absent, GameObject.Find gives
    /// null and the property access throws instead of returning false.
    /// </summary>
    static bool active(string path) => GameObject.Find(path).activeInHierarchy;

    /// <summary>
    /// Like login, but without waiting for the main screen, for cases that end on a popup or
    /// another panel.
    /// </summary>
    void enter(string account, string password)
    {
        type("UI Root/LoginPanel/Window/inputStudentID", account);
        type("UI Root/LoginPanel/Window/inputPassword", password);
        click("UI Root/LoginPanel/Window/btnLogin");
    }

    [Fact]
    public void PupilLogsInAndSeesMainScreen()
    {
        login("pupil01");
        Assert.Equal("王小明", label("UI Root/MainPanel/Window/labelName"));
        const string marquee = "UI Root/AnnouncePanel/Window";
        until(() => active(marquee), "the announcement");
        Assert.Equal("欢迎来到阅读乐园，每天读书半小时！", NGUIHost.Describe(find(marquee + "/labelAnnounce")));
        // About 10.5 s of game time passes, after which the announcement window must be hidden
        // again.
        wait(10.5f);
        Assert.False(active(marquee));
    }

    [Theory]
    [InlineData("pupil01", "654321", "账号或密码错误", null)]
    [InlineData("nobody", "123456", "账号或密码错误", null)]
    [InlineData("", "123456", "请输入账号", null)]
    [InlineData("pupil01", "", "请输入密码", null)]
    [InlineData("pupil-01", "123456", "账号只能输入由数字和字母组成", null)]
    [InlineData("pupil01", "123456", "今天累计在线时间已经超过0小时，请赶快去休息，明天再来！", "timeLimitInDay 0")]
    public void BadLoginIsRefused(string account, string password, string message, string config)
    {
        // Config is changed before the attempt; with timeLimitInDay 0, the daily limit is already
        // used up when the correct password is sent.
        if (config != null)
        {
            server.Command("config " + config);
        }
        enter(account, password);
        until(() => popup() == message, message);
        // The extra second would let a late switch to the main screen show up before the panels
        // are checked.
        wait(1);
        Assert.True(shown("LoginPanel"));
        Assert.False(shown("MainPanel"));
    }

    [Fact]
    public void TeacherLandsOnContestsAndGoesBack()
    {
        enter("teacher01", "123456");
        // A teacher account goes to contest creation instead of the pupil's main panel.
        until(() => active("UI Root/SchoolPKCreatePanel/WindowCreator"), "the contest creation screen");
        Assert.False(shown("MainPanel"));
        click("UI Root/SchoolPKCreatePanel/WindowCreator/BackButton");
        until(() => shown("LoginPanel"), "the login screen");
    }

    [Fact]
    public void PrivateDeviceLogsInByItselfNextTime()
    {
        login("pupil01");
        // The password is not kept as plain text in the PlayerPrefs file, yet the restart still
        // logs in without typing.
        Assert.DoesNotContain("123456", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        restart();
        until(() => shown("MainPanel"), "the main screen without typing");
        Assert.Equal("王小明", label("UI Root/MainPanel/Window/labelName"));
    }

    [Fact]
    public void TrialSessionEndsAfterItsTime()
    {
        // The trial button is hidden by default; it only appears after schoolID 2 and schoolType 1
        // are stored and the game starts again.
        Assert.False(active("UI Root/LoginPanel/Window/btnExperience"));
        PlayerPrefs.SetInt("schoolID", 2);
        PlayerPrefs.SetInt("schoolType", 1);
        PlayerPrefs.Save();
        restart();
        until(() => shown("LoginPanel"), "the login screen");
        click("UI Root/LoginPanel/Window/btnExperience");
        until(() => shown("MainPanel"), "the main screen");
        Assert.Equal("05:00", label("UI Root/MainPanel/Window/countDownTime/Time"));
        // 05:00 is 300 s; after that much game time the session must have ended, and until covers
        // the last frames.
        wait(300);
        until(() => shown("LoginPanel"), "the login screen");
        Assert.Equal("欢乐的时间总是短暂的！", label("Download/Anchor/ConfirmPanel/TipsWindow/Title"));
    }

    [Fact]
    public void TechnicianOpensConsoleAndTurnsOnLog()
    {
        // Eleven taps on the hidden object, then about 3 s of game time, open the console.
        for (int i = 0; i < 11; i++)
        {
            click("Download/Anchor/Backdoor/Backdoor");
        }
        wait(3.2f);
        Assert.True(active("Download/Anchor/Backdoor/Console"));
        type("Download/Anchor/Backdoor/Console/Input", "SXLMLOGON");
        click("Download/Anchor/Backdoor/Console/OK");
        // The drawn GUI text only appears after an OnGUI pass, which turning the log on must have
        // set up.
        Host.RunOnGUI();
        Assert.NotEmpty(Host.guiText);
    }

    [Fact]
    public void LogIsSentAgainAfterFailedUpload()
    {
        string ftp = Global.ftpUrl;
        // Binds a listener only to learn a free port, then stops it, so the FTP address points at
        // a port where nobody listens and the first upload fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        Global.ftpUrl = "ftp://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/";
        closed.Stop();
        enter("pupil01", "sxlmsendlog");
        Thread.Sleep(1000);
        wait(2);

        // With the address restored, the same command must deliver the log, and exactly one file
        // must arrive in the server's log folder.
        Global.ftpUrl = ftp;
        enter("pupil01", "sxlmsendlog");
        until(() => Directory.GetFiles(Path.Combine(server.UploadDir, "log")).Length == 1, "the log upload");
    }

    [Fact]
    public void CommandTypedAsPasswordRunsInsteadOfLogin()
    {
        enter("pupil01", "sxlmquit30");
        // The popup is read right after the click with no frames run, so the command is handled
        // inside the click itself.
        Assert.Equal("成功设置自动退出时间30秒", popup());
        Assert.Equal(30, PlayerPrefs.GetInt("quitTime"));
        wait(2);
        Assert.False(shown("MainPanel"));
    }

    [Fact]
    public void PupilChangesPassword()
    {
        login("pupil01");
        changePassword("123456", "abc789", "abc789");
        until(() => popup() == "密码修改成功", "the success popup");
        Assert.False(active("UI Root/MainPanel/Window/windowSetting"));
        // Logging out and back in with the new password shows that the server kept the change.
        click("UI Root/MainPanel/Window/btnLogout");
        click(confirm);
        until(() => shown("LoginPanel"), "the login screen");
        login("pupil01", "abc789");
    }

    [Theory]
    [InlineData("", "abc789", "abc789", "请输入旧密码")]
    [InlineData("123456", "abc789", "abc780", "两次密码输入不一致")]
    [InlineData("123456", "abc78", "abc78", "密码不能小于6位")]
    [InlineData("123456", "abc_789", "abc_789", "密码只能由数字和字母组成")]
    [InlineData("654321", "abc789", "abc789", "密码修改失败")]
    public void BadPasswordChangeIsRefused(string old, string new1, string new2, string message)
    {
        login("pupil01");
        changePassword(old, new1, new2);
        until(() => popup() == message, message);
    }

    void changePassword(string old, string new1, string new2)
    {
        const string window = "UI Root/MainPanel/Window/windowSetting/windowModifyPwd/";
        click("UI Root/MainPanel/Window/btnOption");
        click("UI Root/MainPanel/Window/windowOption/btnSetting");
        click("UI Root/MainPanel/Window/windowSetting/btnModifyPwd");
        type(window + "inputOldPwd", old);
        type(window + "inputNewPwd1", new1);
        type(window + "inputNewPwd2", new2);
        click(window + "btnSavePwd");
    }

    [Fact]
    public void PupilLogsOut()
    {
        login("pupil01");
        click("UI Root/MainPanel/Window/btnLogout");
        Assert.Equal("确定退出？", popup());
        click(confirm);
        until(() => shown("LoginPanel"), "the login screen");
        Assert.False(shown("MainPanel"));
        // Logout must also remove the pupil from the server's list of users, not only change the
        // screen.
        Assert.DoesNotContain("王小明", server.Command("users"));
    }

    [Fact]
    public void EscapeAsksAndQuits()
    {
        Host.PressKey(KeyCode.Escape);
        wait(0.2f);
        Assert.Equal("确定退出？", popup());
        // Pressing Escape only asks; quitting is requested only once the popup is confirmed.
        Assert.False(Host.quitRequested);
        click(confirm);
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void FrozenPupilIsLoggedOut()
    {
        login("pupil01");
        wait(31);
        // The freeze comes from the server while the pupil is idle on the main screen, so the
        // client must react to the server alone.
        server.Command("freeze 10001");
        until(() => shown("LoginPanel"), "the login screen");
        Assert.DoesNotContain("王小明", server.Command("users"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LostConnectionOffersReconnect(bool reconnect)
    {
        login("pupil01");
        server.Stop();
        until(() => popup() == "与服务器失去连接，是否重连？", "the reconnect popup");
        // The server restarts on the same ports, so the client's next attempt goes to the same
        // address.
        server.Start(server.TcpPort, server.HttpPort, server.FtpPort, server.SmtpPort);
        click(reconnect ? confirm : "Download/Anchor/ConfirmPanel/Window/CancelButton");
        until(() => shown(reconnect ? "MainPanel" : "LoginPanel"), reconnect ? "the main screen again" : "the login screen");
        // Only the reconnect choice puts the pupil back on the server's user list.
        Assert.Equal(reconnect, server.Command("users").Contains("王小明"));
    }

    // The "connecting" popup's 5 s timer does not answer the reconnect question asked after it.
    [Fact]
    public void FailedReconnectWaitsForPupil()
    {
        login("pupil01");
        server.Stop();
        until(() => popup() == "与服务器失去连接，是否重连？", "the reconnect popup");
        click(confirm);
        until(() => popup() == "与服务器失去连接，是否重连？", "the reconnect popup again");
        server.Start(server.TcpPort, server.HttpPort, server.FtpPort, server.SmtpPort);
        // Six seconds outlasts the 5 s timer of the connecting popup, so a popup still shown means
        // the timer did not close it.
        wait(6);
        Assert.Equal("与服务器失去连接，是否重连？", popup());
        Assert.DoesNotContain("王小明", server.Command("users"));
    }

    [Fact]
    public void DailyLimitSendsPupilAway()
    {
        login("pupil01");
        // 1445 ticks of 5 s make 7225 s, just over the 2 hours (7200 s) named in the popup.
        for (int i = 0; i < 1445; i++)
        {
            Host.Tick(5);
        }
        Assert.Equal("今天累计在线时间已经超过2小时，请赶快去休息，明天再来！", popup());
        click(confirm);
        until(() => shown("LoginPanel"), "the login screen");
    }

    [Fact]
    public void IdlePupilIsLoggedOutAndClickingOneIsNot()
    {
        // With noPlayTime2 at 120 s, the click after 100 s restarts the idle count, so the panel
        // is still shown at 200 s, and the logout follows later.
        server.Command("config noPlayTime2 120");
        login("pupil01");
        wait(100);
        click("UI Root/MainPanel/Window/labelName");
        wait(100);
        Assert.True(shown("MainPanel"));
        until(() => popup() == "由于您长时间未操作，系统已自动退出。", "the idle popup");
        until(() => shown("LoginPanel"), "the login screen");
    }

    [Fact]
    public void LongPlayGetsRestBreak()
    {
        server.Command("config playTime 600");
        login("pupil01");
        // 605 s passes playTime 600 by a few ticks, so the rest break must come.
        wait(605);
        until(() => active("Download/Anchor/BlackPanel/Window"), "the rest break");
        click("Download/Anchor/BlackPanel/Window");
        Assert.False(active("Download/Anchor/BlackPanel/Window"));
        Assert.True(shown("MainPanel"));
    }
}

// The machine has a camera: QR card and face login.
public class CameraLoginTests : GameTest
{
    /// <summary>
    /// With a camera, the QR and face login buttons are offered.
    /// </summary>
    public CameraLoginTests() : base("sxlm", camera: true)
    {
    }

    // Face login is offered on a school's machine.
    void schoolDevice()
    {
        // The school values are read from PlayerPrefs at start, hence the restart.
        PlayerPrefs.SetInt("schoolID", 1);
        PlayerPrefs.SetInt("schoolType", 0);
        PlayerPrefs.Save();
        restart();
        until(() => shown("LoginPanel"), "the login screen");
    }

    [Fact]
    public void PupilLogsInWithQrCard()
    {
        click("UI Root/LoginPanel/Window/btnQrcode");
        // Hands the decoded text to the login as if the camera had read a card.
        QRCodeDecodeController.Scan("QR-10001");
        until(() => shown("MainPanel"), "the main screen");
        Assert.Equal("王小明", label("UI Root/MainPanel/Window/labelName"));
    }

    [Fact]
    public void UnknownQrCardIsRefused()
    {
        click("UI Root/LoginPanel/Window/btnQrcode");
        QRCodeDecodeController.Scan("QR-99999");
        until(() => popup() == "无效的二维码", "the refusal");
        Assert.True(shown("LoginPanel"));
    }

    [Fact]
    public void FaceFillsAccountOfRegisteredPupil()
    {
        schoolDevice();
        click("UI Root/LoginPanel/Window/btnFace");
        // The test photo carries the same number that pupil01's QR card uses, and recognition only
        // fills in the account and asks for the password.
        QRCodeDecodeController.Photo(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", "faces", "10001.jpg")));
        until(() => popup() == "人脸识别成功，请输入密码", "the face result");
        Assert.Equal("pupil01", find("UI Root/LoginPanel/Window/inputStudentID").GetComponent<UIInput>().value);
    }

    [Theory]
    [InlineData(1000, "图像识别失败")]
    [InlineData(3000, "该图像未绑定有效账号，是否重试？")]
    public void UnknownFaceIsRefused(int size, string message)
    {
        schoolDevice();
        click("UI Root/LoginPanel/Window/btnFace");
        byte[] photo = new byte[size];
        // Seeding with the size makes each case's bytes the same on every run; each size leads to
        // its own refusal text.
        new System.Random(size).NextBytes(photo);
        QRCodeDecodeController.Photo(photo);
        until(() => popup() == message, message);
    }
}
