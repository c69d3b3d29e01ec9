/*
 * Boots the application from a single component: Awake attaches the manager and panel components,
 * and Start registers network message handlers and runs the startup sequence. That sequence loads
 * stored school settings from PlayerPrefs and checks reachability. It then reads a key=value
 * version file and either downloads an update executable or loads four asset bundles in order
 * before showing login or auto-logging in. connectServer starts a game-server connection whose
 * callback runs when the connect message arrives, which also schedules heartbeats until a
 * disconnect. A Lua script is downloaded and run at startup, and a stored second script runs
 * before the Lua environment is disposed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using UnityEngine.Networking;
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using BookGame;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; if more than one GameManager wakes, the last one wins.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Upgrade download progress, written by the progress callback in downloadExe and polled in
    /// Update; while it stays 0 no upgrade progress is shown.
    /// </summary>
    float percent = 0f;
    /// <summary>
    /// One-shot callback for the next successful connect; connect clears it after running it, so a
    /// later reconnect does not repeat it.
    /// </summary>
    Action onConnectServer;

    /// <summary>
    /// Filled by getVersion from "key=value" lines, with later duplicate keys overwriting earlier
    /// ones; initAsset and downloadExe index it directly, so a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<string, string> versionInfo = new Dictionary<string, string>();

    public MediaPlayer media;
    public GameObject mediaPlayer;
    /// <summary>
    /// Keeps checkFinshed from calling init more than once after the video ends.
    /// </summary>
    bool finshedRun = false;
    /// <summary>
    /// Created with the component and disposed in OnDestroy, after the disable script has run.
    /// </summary>
    XLua.LuaEnv luaEnv = new XLua.LuaEnv();

    void Awake() {
        instance = this;

        Input.multiTouchEnabled = false;
        // Sleep is disabled and frame rate capped at 30 only on these three player platforms;
        // other platforms keep Unity defaults.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer) {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
        }


        // These components are added before any Start runs, which lets Start and init use the
        // MessageManager, DebugManager and panel instances.
        gameObject.AddComponent<DebugManager>();
        gameObject.AddComponent<NetManager>();
        gameObject.AddComponent<LogManager>();
        gameObject.AddComponent<HttpManager>();
        gameObject.AddComponent<DataManager>();
        gameObject.AddComponent<AssetManager>();
        gameObject.AddComponent<BookManager>();
        gameObject.AddComponent<MessageManager>();
        gameObject.AddComponent<AntiAddiction>();
        gameObject.AddComponent<FaceManager>();

        // The "Download/Anchor" object and each named child must exist in the scene, or Find
        // returns null and the chained calls throw.
        Transform trans_anchor = GameObject.Find("Download/Anchor").transform;
        trans_anchor.Find("ConfirmPanel").gameObject.AddComponent<ConfirmPanel>();
        trans_anchor.Find("ConfirmPanel2").gameObject.AddComponent<ConfirmPanel2>();
        trans_anchor.Find("BlackPanel").gameObject.AddComponent<BlackPanel>();
        trans_anchor.Find("Backdoor").gameObject.AddComponent<Backdoor>();
    }

	void Start() {
        // Handlers are registered before init, so the connect and disconnect messages caused by
        // later connectServer calls reach connect, disconnect and recHeart.
        MessageManager.register((int)MESSAGE_ID.CONNECT_SERVER, connect);
        MessageManager.register((int)MESSAGE_ID.CONNECT_FAIL, disconnect);
        MessageManager.register((int)MESSAGE_ID.DISCONTEND, disconnect);
        MessageManager.register((int)BookMsg.MsgId.RecHeartId, recHeart);

        init();
    }

    /// <summary>
    /// Stores the callback, shows the status on whichever panel is visible, and splits
    /// Global.tcpServer as "host:port", so "host:9000" connects to port 9000. A value without a
    /// colon makes addr[1] throw. The outcome arrives later as a CONNECT_SERVER or CONNECT_FAIL
    /// message.
    /// </summary>
    public void connectServer(Action con) {
        onConnectServer = con;
        if (DownloadPanel.instance.isActive()) {
            DownloadPanel.instance.show("正在连接服务器");
        } else {
            ConfirmPanel.instance.show("正在连接服务器...", ConfirmPanel.PanelType.None, 5f);
        }
        string[] addr = Global.tcpServer.Split(':');
        NetManager.instance.connect(addr[0], int.Parse(addr[1]), SEVER_TYPE.GAME_SERVER, true);
    }

    void connect(int id, byte[] data) {
        ConfirmPanel.instance.hide(false);

        // InvokeRepeating goes by method name, so renaming reqHeart silently stops heartbeats; the
        // first one is sent after 30 seconds, then one every 60.
        InvokeRepeating("reqHeart", 30f, 60f);
        if(onConnectServer != null) {
            onConnectServer();
            onConnectServer = null;
        }
    }

    void reqHeart() {
        // No heartbeat is sent while the login window is showing.
        if (LoginPanel.instance.window.activeInHierarchy)
            return;

        BookMsg.ReqHeart msg = new BookMsg.ReqHeart();
        NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    void recHeart(int id, byte[] data) {
        BookMsg.RecHeart msg = new BookMsg.RecHeart(data);
        // A freeze result hands control to BlackPanel with stopType 4 to run its quit check.
        if (msg.result == (int)BookMsg.RecHeart.RESULT.OFF_LINE_RESULT_FREEZE) {
            BlackPanel.instance.stopType = 4;
            BlackPanel.instance.reqCheckQuit();
        }
    }

    public void disconnectServer() {
        // Heartbeats are cancelled first so none is sent after the connection closes; disconnect
        // is only requested while the game server is connected.
        CancelInvoke("reqHeart");
        if (NetManager.instance.isConn(SEVER_TYPE.GAME_SERVER)) {
            NetManager.instance.disconnect(SEVER_TYPE.GAME_SERVER);
        }
    }

    /// <summary>
    /// Handles both CONNECT_FAIL and DISCONTEND. While the login window is open it only stops
    /// heartbeats and shows no dialog.
    /// </summary>
    void disconnect(int id, byte[] data) {
        CancelInvoke("reqHeart");

        if (LoginPanel.instance.window.activeInHierarchy) {
            return;
        }

        ConfirmPanel.instance.show("与服务器失去连接，是否重连？", ConfirmPanel.PanelType.RightLeft,
            () => {
                // Reconnecting needs a game state past LOGIN and stored account and password;
                // otherwise, or if the user declines, the user is logged out.
                if (Global.gameState > GAME_STATE.LOGIN && PlayerPrefs.HasKey("account") && PlayerPrefs.HasKey("password")) {
                    Global.hidePanels();
                    connectServer(() => {
                        LoginPanel.instance.autoLogin();
                    });
                } else {
                    Global.logOut();
                }
            },
            () => {
                Global.logOut(); 
            },
            false);
    }

    void connectFail() {
        ConfirmPanel.instance.show("连接服务器失败");
    }

    /// <summary>
    /// A stored "debug" key turns release mode off. If "schoolType" is missing, schoolID is reset
    /// to 0 and saved even when it was just read; for example, a stored schoolID of 12 without
    /// schoolType ends up as 0.
    /// </summary>
    void init() {
        if (PlayerPrefs.HasKey("debug")) {
            Global.setRelease(false);
        }

        DownloadPanel.instance.show("正在读取本地配置", 1f);

        if (!PlayerPrefs.HasKey("schoolID")) {
            DebugManager.instance.addWarining("not have schoolId PlayerPrefs");
        }

        if (PlayerPrefs.HasKey("schoolID")) {
            Global.schoolID = PlayerPrefs.GetInt("schoolID");
            if (Global.isSchoolDevice()) {
                Global.mac = PlayerPrefs.GetString("mac");
            }
        }
        if (PlayerPrefs.HasKey("schoolType")) {
            Global.schoolType = PlayerPrefs.GetInt("schoolType");
        } else {
            Global.schoolID = 0;
            PlayerPrefs.SetInt("schoolID", Global.schoolID);
            PlayerPrefs.Save();
        }
        DebugManager.instance.addLog("schoolID: " + Global.schoolID);
        DownloadPanel.instance.show("正在检测网络");


        // checkVersion is passed as the dialog button action so the user can retry after restoring
        // the network; it also runs directly when the network is reachable.
        if(checkNetwork(checkVersion)) {
            checkVersion();
        }
    }

    /// <summary>
    /// The version fetch and the Lua download run as concurrent coroutines; because getVersion
    /// retries by calling checkVersion, each retry also restarts the Lua download.
    /// </summary>
    public void checkVersion() {
        StartCoroutine(getVersion());
        downloadXlua();

    }

    public void downloadXlua() {
        StartCoroutine(LoadResourceCorotine());
    }

    /// <summary>
    /// The first script is required: on a request error nothing is written or run. The second
    /// script is optional and only saved to disk. The first script is executed from the downloaded
    /// text, not from the saved file.
    /// </summary>
    IEnumerator LoadResourceCorotine() {
        string fp = Application.persistentDataPath + "/MyLuaFile/";
        if (!Directory.Exists(fp)) {
            Directory.CreateDirectory(fp);
        }
        UnityWebRequest LuaFile = UnityWebRequest.Get(Global.xluaUrl + "myLuaFile.lua.txt");
        yield return LuaFile.SendWebRequest();
        string strLua = LuaFile.downloadHandler.text;
        bool failed = !string.IsNullOrEmpty(LuaFile.error);
        LuaFile.Dispose();
        if (failed) {
            yield break;
        }
        File.WriteAllText(Application.persistentDataPath + "/MyLuaFile/myLuaFile.lua.txt", strLua);
        UnityWebRequest LuaFile2 = UnityWebRequest.Get(Global.xluaUrl + "myLuaDisable.lua.txt");
        yield return LuaFile2.SendWebRequest();
        string strLua2 = LuaFile2.downloadHandler.text;
        failed = !string.IsNullOrEmpty(LuaFile2.error);
        LuaFile2.Dispose();
        if (!failed) {
            File.WriteAllText(Application.persistentDataPath + "/MyLuaFile/myLuaDisable.lua.txt", strLua2);
        }
        luaEnv.DoString(strLua, "myLuaFile");
    }

    void OnDestroy() {
        // The disable script runs if any earlier run saved it, then the Lua environment is
        // released.
        string disable = Application.persistentDataPath + "/MyLuaFile/myLuaDisable.lua.txt";
        if (File.Exists(disable)) {
            luaEnv.DoString(File.ReadAllText(disable), "myLuaDisable");
        }
        luaEnv.Dispose();
    }

    /// <summary>
    /// Parses lines such as "version=5" and "verBg=3" into versionInfo. A line without '=' makes
    /// words[1] throw, and with two '=' characters only the text between them is kept. A server
    /// version above Global.verCode starts the upgrade download; an equal or lower one goes on to
    /// asset loading. A request error waits 3 seconds and retries.
    /// </summary>
    IEnumerator getVersion() {
        DownloadPanel.instance.show("正在获取版本信息");

        string versionUrl = Global.fileUrl + "version.book";
        DebugManager.instance.addLog("getVersion url: " + versionUrl);
        using (WWW www = new WWW(versionUrl)) {
            yield return www;
            if (string.IsNullOrEmpty(www.error)) {
                DownloadPanel.instance.show("成功获取版本信息", 1f);

                string[] lines = www.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines) {
                    string[] words = line.Split('=');
                    versionInfo[words[0]] = words[1];
                }

                int newVersion = int.Parse(versionInfo["version"]);
                DebugManager.instance.addLog("checkVersion curVersion: " + Global.verCode + "   newVersion: " + newVersion);
                if (Global.verCode < newVersion) {
                    downloadExe();
                } else {
                    startInitAsset();
                }
            } else {
                DownloadPanel.instance.show("获取版本信息失败(" + www.error + ")，正在重试");
                yield return new WaitForSeconds(3f);
                checkVersion();
            }
        }
    }

    public void startInitAsset() {
        // In the scene named "scene", asset bundles are skipped and the flow goes straight to
        // auto-login or the login panel. Elsewhere the network check passes this method as its own
        // retry.
        if (SceneManager.GetActiveScene().name == "scene") {
            if (Global.isPrivateDevice() && PlayerPrefs.HasKey("account") && PlayerPrefs.HasKey("password")) {
                connectServer(() => {
                    LoginPanel.instance.autoLoginByAccout();
                });
            } else {
                DownloadPanel.instance.hide();
                LoginPanel.instance.showPanel(true);
            }
            
            return;
        }
        if (checkNetwork(startInitAsset)) {
            StartCoroutine(initAsset());
        }
    }

    /// <summary>
    /// Loads the bg, sound, effect and child bundles in that fixed order, each with its own version
    /// number from versionInfo. A failure callback sets error and schedules startInitAsset after 3
    /// seconds. The check after each yield then stops the remaining loads, and the retry starts
    /// again from bg.
    /// </summary>
    IEnumerator initAsset() {
        string url = Global.bookUrl + "AssetBundle/PC/";

        int versionCharacter = int.Parse(versionInfo["verCharacter"]);
        int versionEffect = int.Parse(versionInfo["verEffect"]);
        int versionSound = int.Parse(versionInfo["verSound"]);
        int versionBg = int.Parse(versionInfo["verBg"]);

        bool error = false;

        DownloadPanel.instance.show("正在读取背景数据", 1f);
        yield return StartCoroutine(AssetManager.instance.loadAsset(url + "bg.book", versionBg, (asset) => {
            DownloadPanel.instance.show("成功读取背景数据", 1f);
            Instantiate(asset.LoadAsset("UI Bg"));
            // Unload(false) frees the bundle data but keeps the instantiated object.
            asset.Unload(false);
        }, (err) => {
            DownloadPanel.instance.show("下载背景数据失败(" + err + ")，正在重试");
            Invoke("startInitAsset", 3f);
            error = true;
        }, (p) => {
            // Progress is shown only strictly between 0 and 1, so the "reading" messages around
            // each load are not replaced at 0 or 1.
            if(p > 0f && p < 1f) {
                DownloadPanel.instance.show("正在下载背景数据", p);
            }
        }));
        if (error)
            yield break;

        DownloadPanel.instance.show("正在读取音乐数据", 1f);
        yield return StartCoroutine(AssetManager.instance.loadAsset(url + "sound.book", versionSound, (asset) => {
            DownloadPanel.instance.show("成功读取音乐数据", 1f);
            Instantiate(asset.LoadAsset("Sound"));
            // Background music starts right after the Sound object is instantiated.
            SoundManager.instance.playBgm();
            asset.Unload(false);
        }, (err) => {
            DownloadPanel.instance.show("下载音乐数据失败(" + err + ")，正在重试");
            Invoke("startInitAsset", 3f);
            error = true;
        }, (p) => {
            if (p > 0f && p < 1f) {
                DownloadPanel.instance.show("正在下载音乐数据", p);
            }
        }));
        if (error)
            yield break;

        DownloadPanel.instance.show("正在读取特效数据", 1f);
        yield return StartCoroutine(AssetManager.instance.loadAsset(url + "effect.book", versionEffect, (asset) => {
            DownloadPanel.instance.show("成功读取特效数据", 1f);
            Instantiate(asset.LoadAsset("Effect"));
            asset.Unload(false);
        }, (err) => {
            DownloadPanel.instance.show("下载特效数据失败(" + err + ")，正在重试");
            Invoke("startInitAsset", 3f);
            error = true;
        }, (p) => {
            if (p > 0f && p < 1f) {
                DownloadPanel.instance.show("正在下载特效数据", p);
            }
        }));
        if (error)
            yield break;

        DownloadPanel.instance.show("正在读取角色数据", 1f);
        yield return StartCoroutine(AssetManager.instance.loadAsset(url + "child.book", versionCharacter, (asset) => {
            DownloadPanel.instance.show("成功读取角色数据", 1f);
            Instantiate(asset.LoadAsset("Child"));
        }, (err) => {
            DownloadPanel.instance.show("下载角色数据失败(" + err + ")，正在重试");
            Invoke("startInitAsset", 3f);
            error = true;
        }, (p) => {
            if (p > 0f && p < 1f) {
                DownloadPanel.instance.show("正在下载角色数据", p);
            }
        }));
        if (error)
            yield break;

        // After all four bundles load, a private device with stored credentials connects and
        // auto-logs in; otherwise the login panel is shown.
        if(Global.isPrivateDevice() && PlayerPrefs.HasKey("account") && PlayerPrefs.HasKey("password")) {
            connectServer(() => {
                LoginPanel.instance.autoLoginByAccout();
            });            
        } else {
            DownloadPanel.instance.hide();
            LoginPanel.instance.showPanel(true);
        }
    }

    void updateExe() {
        // The install root is dataPath cut before "/book/book_Data", so ".../Games/book/book_Data"
        // gives ".../Games", passed as -d"...". If dataPath lacks that segment, Substring throws
        // before the try. The application quits whether or not the launch succeeded.
        string file = Application.temporaryCachePath + "/book.exe";
        string path = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/book/book_Data"));
        try{
            System.Diagnostics.Process.Start(file, "-d\"" + path + "\"");
        } catch {
            ConfirmPanel.instance.show("更新失败！");
        }

        Application.Quit();
    }

    void downloadExe() {

        // Saves the executable to the temporary cache path; on completion updateExe is invoked by
        // name after a short delay, and progress goes to percent for Update to display.
        BookManager.instance.downloadFile(versionInfo["exeUrl"],
            Application.temporaryCachePath + "/book.exe",
            () => { Invoke("updateExe", 0.01f); },
            (p) => { percent = p; }
        );
    }

    void Update() {
        // Redraws upgrade progress every frame once a download has reported progress.
        if (percent > 0f) {
            DownloadPanel.instance.show("正在下载升级包", percent);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            ConfirmPanel.instance.show("确定退出？", ConfirmPanel.PanelType.RightLeft, () => { Application.Quit(); });
        }

    }

    /// <summary>
    /// Meant to be polled: once the video reports finished, it hides both player objects and runs
    /// init exactly once.
    /// </summary>
    public void checkFinshed() {
        if (!finshedRun && media.Control.IsFinished()) {
            mediaPlayer.SetActive(false);
            media.gameObject.SetActive(false);
            Debug.Log("is finished");
            finshedRun = true;
            init();
        }
    }

    //扫描二维码
    public void scanQrcode(QRCodeDecodeController.QRScanFinished onScan) {
        // Disables the background camera (cloned or original), the UI Root camera and the Download
        // camera before loading the QrCode prefab from Resources. onStopwork looks the same
        // cameras up again and re-enables them. A completed scan passes the text to onScan, stops
        // the scanner and destroys the prefab.
        GameObject goCam = GameObject.Find("UI Bg(Clone)/Camera");
        if (goCam == null) {
            goCam = GameObject.Find("UI Bg/Camera");
        }
        if (goCam != null) {
            goCam.GetComponent<Camera>().enabled = false;
        }
        goCam = GameObject.Find("UI Root/Camera");
        if (goCam != null) {
            goCam.GetComponent<Camera>().enabled = false;
        }
        goCam = GameObject.Find("Download/Camera");
        if (goCam != null) {
            goCam.GetComponent<Camera>().enabled = false;
        }

        GameObject goQrcode = Instantiate(Resources.Load("QrCode")) as GameObject;
        QRCodeDecodeController qrController = goQrcode.GetComponentInChildren<QRCodeDecodeController>();
        qrController.onStopwork += delegate(string txt) {
            goCam = GameObject.Find("UI Bg(Clone)/Camera");
            if (goCam == null) {
                goCam = GameObject.Find("UI Bg/Camera");
            }
            if (goCam != null) {
                goCam.GetComponent<Camera>().enabled = true;
            }
            goCam = GameObject.Find("UI Root/Camera");
            if (goCam != null) {
                goCam.GetComponent<Camera>().enabled = true;
            }
            goCam = GameObject.Find("Download/Camera");
            if (goCam != null) {
                goCam.GetComponent<Camera>().enabled = true;
            }
        };

        qrController.onQRScanFinished += delegate(string txt) {
            onScan(txt);
            qrController.StopWork();
            Destroy(goQrcode);
        };
    }

    /// <summary>
    /// Returns false only when the network is NotReachable. In that case a supplied
    /// onCheckNoNetwork runs instead of the dialog; otherwise the dialog's button runs
    /// onClkNoNetwork.
    /// </summary>
    public bool checkNetwork(Action onClkNoNetwork = null, Action onCheckNoNetwork = null) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            if(onCheckNoNetwork == null) {
                ConfirmPanel.instance.show("您当前没有网络连接，请检测网络设置！", 
                    ConfirmPanel.PanelType.Right, onClkNoNetwork, null, false);
            } else {
                onCheckNoNetwork();
            }
            return false;
        }
        return true;
    }
}
