/*
 * Drives the running game through its UI to check the account panel, the settings window's sound,
 * parent-link and fingerprint tabs, and face-photo registration. Each test logs in as a named
 * user, then clicks, types and reads labels or descriptions at hierarchy paths built from the
 * main, account and setting prefixes, so renaming a scene node means changing those strings here.
 * schoolDevice writes PlayerPrefs and restarts the game, so it must run before login.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    const string main = "UI Root/MainPanel/Window/";
    const string account = "UI Root/AccountPanel/Window/";
    const string setting = main + "windowSetting/";

    public SettingsTests() : base("sxlm")
    {
    }

    /// <summary>
    /// activeInHierarchy is false when the node or any parent is inactive, so a tab inside a closed
    /// window also reads as not active.
    /// </summary>
    static bool active(string path) => find(path).activeInHierarchy;

    /// <summary>
    /// Returns a text form of the node, which lets sprites and sliders be compared as strings such
    /// as "[女3]" or "slider: 1.00".
    /// </summary>
    static string describe(string path) => NGUIHost.Describe(find(path));

    // The settings window, from the slide-out options of the main screen.
    void openSettings()
    {
        // The options slide-out is clicked open only when it is not already active, so
        // openSettings works on a fresh main screen and when the slide-out is still open from an
        // earlier call.
        if (!active(main + "windowOption"))
        {
            click(main + "btnOption");
        }
        click(main + "windowOption/btnSetting");
    }

    // A school device (its PlayerPrefs set when it was installed) with the game started again.
    void schoolDevice(int schoolID, int schoolType)
    {
        PlayerPrefs.SetInt("schoolID", schoolID);
        PlayerPrefs.SetInt("schoolType", schoolType);
        // PlayerPrefs.Save writes the keys to disk before restart, so the restarted game reads
        // them.
        PlayerPrefs.Save();
        restart();
        // Waiting for the login screen lets the login call that follows find it.
        until(() => shown("LoginPanel"), "the login screen");
    }

    [Fact]
    public void PupilSeesProfileAndReadingCounts()
    {
        login("pupil02");
        click(main + "btnAccount");
        // The counts appear only after this label becomes "2", so waiting on it comes before the
        // remaining assertions read their labels.
        until(() => label(account + "labelTottleBook") == "2", "the reading counts");
        Assert.Equal("李小红", label(account + "labelName"));
        Assert.Equal("[女3]", describe(account + "spriteSex"));
        Assert.Equal("6", label(account + "labelStar"));
        Assert.Equal("小书童", label(account + "labelNextTitle"));
        Assert.Equal("24", label(account + "labelNextStar"));
        Assert.Equal("1", label(account + "labelGradeBook"));
        Assert.Equal("（阅读3千字）", label(account + "labelGradeWord"));
        Assert.Equal("（阅读4千字）", label(account + "labelTottleWord"));
        Assert.Equal("本年级已评测通过图书：", label(account + "labelGradeBook/Title"));
        click(account + "btnHint");
        Assert.True(active(account + "windowHint"));
        click(account + "windowHint/btnHintConfirm");
        click(account + "btnOk");
        Assert.False(shown("AccountPanel"));
    }

    // A school of stages (type 1) counts by stage, and its pupils have no parent-link or fingerprint tab.
    [Fact]
    public void StageSchoolPupilSeesStageWording()
    {
        schoolDevice(2, 1);
        login("mingde01");
        click(main + "btnAccount");
        Assert.Equal("本学段已评测通过图书：", label(account + "labelGradeBook/Title"));
        click(account + "btnOk");
        openSettings();
        Assert.False(active(setting + "btnQRCode"));
        Assert.False(active(setting + "btnFingerSet"));
    }

    [Fact]
    public void PupilSetsVolumesThatStayAfterRestart()
    {
        login("pupil01");
        openSettings();
        // The music slider starts at 1.00 before this user changes it.
        Assert.Equal("slider: 1.00", describe(setting + "windowSound/sliderSound"));
        type(setting + "windowSound/sliderSound", "0.3");
        type(setting + "windowSound/sliderSoundEffect", "0.6");
        click(setting + "windowSound/SaveButton");
        Assert.False(active(main + "windowSetting"));

        openSettings();
        type(setting + "windowSound/sliderSound", "0.1");
        // Cancel discards the 0.1, so after the restart the slider must still read the saved 0.30,
        // not 0.10.
        click(setting + "windowSound/CancelButton");
        Assert.False(active(main + "windowSetting"));

        // After the restart the test expects the main screen with no new login.
        restart();
        until(() => shown("MainPanel"), "the main screen");
        openSettings();
        Assert.Equal("slider: 0.30", describe(setting + "windowSound/sliderSound"));
        Assert.Equal("slider: 0.60", describe(setting + "windowSound/sliderSoundEffect"));
    }

    [Fact]
    public void PupilShowsParentLinkQrCode()
    {
        login("pupil01");
        openSettings();
        click(setting + "btnQRCode");
        Assert.Equal("[亲子码选中]", describe(setting + "btnQRCode"));
        Assert.False(active(setting + "windowSound"));
        Assert.False(active(setting + "btnFingerSet"));   // a pupil's own device takes no fingerprints
        // "QR-10001" fits a version 1 code: 21 modules and a quiet zone of 4 on each side.
        Texture code = find(setting + "windowQRCode/textureQRCode").GetComponent<UITexture>().mainTexture;
        Assert.Equal(29, code.width);
        click(setting + "windowQRCode/SaveButton");
        Assert.False(active(main + "windowSetting"));
    }

    [Fact]
    public void FingerprintTabOnlyAnnouncesEnrolment()
    {
        // School device with type 0; without schoolDevice, pupil01 has no fingerprint tab at all.
        schoolDevice(1, 0);
        login("pupil01");
        openSettings();
        click(setting + "btnFingerSet");
        Assert.Equal("准备录入指纹...", label(setting + "windowFingerSet/Label"));
        click(setting + "windowFingerSet/SaveButton");
        // Save leaves the fingerprint window open, since enrolment is only announced.
        Assert.True(active(setting + "windowFingerSet"));
        click(setting + "windowFingerSet/CancelButton");
        Assert.False(active(main + "windowSetting"));
    }

    [Fact]
    public void PupilRegistersFace()
    {
        login("pupil02");
        click(main + "btnFace");
        // A fixed seed gives the same 2500 bytes on every run, above the 1999 that
        // TooSmallFacePhotoIsRefused shows is refused.
        byte[] photo = new byte[2500];
        new System.Random(2).NextBytes(photo);
        QRCodeDecodeController.Photo(photo);
        until(() => popup() != null, "the answer");
        Assert.Equal("识别图像成功", popup());
        // The upload must be stored byte for byte as pic/10002.jpg for pupil02.
        Assert.Equal(photo, File.ReadAllBytes(Path.Combine(server.UploadDir, "pic", "10002.jpg")));
        // The cameras are on again: the screen takes clicks.
        click("Download/Anchor/ConfirmPanel/Window/ConfirmButton");
        click(main + "btnAccount");
    }

    [Fact]
    public void TooSmallFacePhotoIsRefused()
    {
        login("pupil02");
        click(main + "btnFace");
        QRCodeDecodeController.Photo(new byte[1999]);
        Assert.Equal("图像识别失败", popup());
        // A refused photo leaves the pic folder with no files.
        Assert.Empty(Directory.GetFiles(Path.Combine(server.UploadDir, "pic")));
    }
}
