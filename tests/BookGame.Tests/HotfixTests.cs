/*
 * Checks the xLua hot-fix path from end to end. A test writes Lua scripts into the server's xlua
 * folder, restarts the game so that it fetches them into MyLuaFile under the persistent data
 * folder, and then looks at their effects. The patch script replaces MainPanel.refresh, so the
 * shown name gains a suffix. The disable script removes that patch and sets a PlayerPrefs key,
 * which a test can only read after a later restart.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// xLua hot-fix: the game runs the patch the server serves at start, and the disable script when it ends.
public class HotfixTests : GameTest
{
    public HotfixTests() : base("sxlm")
    {
    }

    [Fact]
    public void ServedPatchChangesMainScreenUntilGameEnds()
    {
        string xlua = Path.Combine(dir, "server", "www", "xlua");
        File.WriteAllText(Path.Combine(xlua, "myLuaFile.lua.txt"),
            "xlua.hotfix(CS.BookGame.MainPanel, 'refresh', function(self)\n" +
            "    self.labelName.text = CS.BookGame.Global.userData.name .. '（补丁）'\n" +
            "end)\n");
        File.WriteAllText(Path.Combine(xlua, "myLuaDisable.lua.txt"),
            "xlua.hotfix(CS.BookGame.MainPanel, 'refresh', nil)\n" +
            "CS.UnityEngine.PlayerPrefs.SetString('hotfix', 'off')\n" +
            "CS.UnityEngine.PlayerPrefs.Save()\n");
        // The game started by the constructor ran before these scripts existed, so only a new
        // start downloads them.
        restart();
        until(() => shown("LoginPanel"), "the login screen");
        string got = Path.Combine(Application.persistentDataPath, "MyLuaFile", "myLuaDisable.lua.txt");
        // Waiting on the saved file's content keeps login from starting before the download has
        // landed.
        until(() => File.ReadAllText(got).Contains("hotfix"), "the patch");

        login("pupil01");
        Assert.Equal("王小明（补丁）", label("UI Root/MainPanel/Window/labelName"));
        // The disable script has not run while this game is still going, so the key is still empty
        // here.
        Assert.Equal("", PlayerPrefs.GetString("hotfix"));

        restart();
        Assert.Equal("off", PlayerPrefs.GetString("hotfix"));
    }

    [Fact]
    public void FailedDownloadKeepsLastDisableScript()
    {
        string xlua = Path.Combine(dir, "server", "www", "xlua");
        File.WriteAllText(Path.Combine(xlua, "myLuaDisable.lua.txt"), "CS.UnityEngine.PlayerPrefs.SetString('hotfix', 'off')\n");
        restart();
        string got = Path.Combine(Application.persistentDataPath, "MyLuaFile", "myLuaDisable.lua.txt");
        until(() => File.ReadAllText(got).Contains("hotfix"), "the disable script");

        bool missing = false;
        // The server's log callback raises the flag once it reports the missing file, which proves
        // the client asked for it and got nothing.
        server.Log = line => missing |= line.Contains("myLuaDisable.lua.txt not found");
        File.Delete(Path.Combine(xlua, "myLuaDisable.lua.txt"));
        restart();
        until(() => missing && shown("LoginPanel"), "the failed download");
        // Gives the client's failed request time to finish before the key is cleared.
        Thread.Sleep(300);
        wait(1);
        // Clears the mark left by the first run, so an "off" after the next restart can only come
        // from the copy kept on disk.
        PlayerPrefs.SetString("hotfix", "");
        PlayerPrefs.Save();
        restart();
        Assert.Equal("off", PlayerPrefs.GetString("hotfix"));
    }
}
