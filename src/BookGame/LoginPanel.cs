/*
 * Runs the login screen: it wires the buttons, checks what was typed, and turns account,
 * pinyin-initial, QR-code, face-image and trial logins into game-server requests, then applies the
 * login reply to global state. Each path connects to the server, sends a request, and receives its
 * reply through a handler that Start registers with MessageManager. Account and pinyin logins take
 * two round trips because the password hash needs a user ID that the server returns first.
 * recLogin is where every path ends: on success it fills Global.userData and Global.gameData, runs
 * the one-shot onLogin action and hands control to the main or teacher panel; on failure it
 * disconnects and shows this panel again. loginWay and qrCode remember the last path so autoLogin
 * can repeat it, and text in the password field is first checked against command words that switch
 * debug features.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Net;
using System.IO;


/**
 * 登录界面
 * 1）检查更新版本
 * 2）UI界面控制
 * 3）响应网络消息
 */
namespace BookGame
{
    /**
     * LoginPanel
     */
    public class LoginPanel : MonoBehaviour
    {
        //登录方式
        public enum LoginWay
        {
            /// <summary>
            /// The values are explicit because reqLogin and the auto-login methods cast them to a
            /// byte for the request's action field. The server reads that field, so these numbers
            /// have to match the server's.
            /// </summary>
            None = 0,
            Account = 1,    //输入账户登录
            Qrcode = 2,     //二维码扫码登录
            Finger = 3,     //指纹登录
            Pinyin = 4,     //拼音首字母登录
            Face = 5,       //人脸识别登录
            Experience = 7,  //试用登录
        };

        // Singleton instance
        public static LoginPanel instance;

        //登陆界面
        public GameObject window;
        /// <summary>
        /// The account text is lowercased before it is sent, and account login accepts it only if
        /// it matches regexNumberLetter.
        /// </summary>
        public UIInput inputStudentID;
        /// <summary>
        /// The password is never sent as typed. Its lowercased text is hashed together with a user
        /// ID in reqLogin and in the private-device save actions.
        /// </summary>
        public UIInput inputPassword;
        public GameObject btnLogin;         //账号按钮   
        public GameObject btnFinger;        //指纹按钮
        public GameObject btnQrcode;        //二维码按钮
        public GameObject btnFace;          //人脸识别按钮
        /// <summary>
        /// Shared by the pinyin and face replies to list several matching students; clicking
        /// duplicateMask hides it again.
        /// </summary>
        public GameObject duplicateWindow;  //重名窗体
        public GameObject duplicateMask;    //重名遮罩
        /// <summary>
        /// Its children are destroyed and rebuilt each time a pinyin or face list arrives, so
        /// entries from an earlier reply never stay.
        /// </summary>
        public UIGrid gridName;             //名字列表
        public GameObject prefabName;       //名字实例
        public UILabel labelVersion;        //版本
        public UISprite spriteLogo;         //logo
        public GameObject btnExperience;    //试用登录

        /// <summary>
        /// Set true when the face button is pressed or a face retry starts, and false when the QR
        /// button is pressed. Other code reads it through IsFaceMode.
        /// </summary>
        private bool bFace = false;
        /// <summary>
        /// Accepts one or more ASCII letters or digits with nothing else: "ab12" passes, while
        /// "ab-1" and "" fail.
        /// </summary>
        private Regex regexNumberLetter = new Regex("^[A-Za-z0-9]+$");
        private Regex regexLetter = new Regex("^[A-Za-z]+$");

        /// <summary>
        /// checkPlatform overwrites it before every login request, so the "pc" default matters only
        /// until the first one.
        /// </summary>
        [HideInInspector]
        public string platform = "pc";

        /// <summary>
        /// One-shot action that recLogin runs after a successful login and then clears. It is set
        /// only on private devices, to store the account and password hash.
        /// </summary>
        private Action onLogin;    //完成登录
        /// <summary>
        /// Stored by reqLogout and run once by recLogout after the server confirms the logout.
        /// </summary>
        private Action onLogout;   //退出登录  

        // 登录方式
        public LoginWay loginWay = LoginWay.None;

        /// <summary>
        /// The last scanned QR text, kept so autoLoginByQrCode can send it again without a new
        /// scan.
        /// </summary>
        private string qrCode = string.Empty;

        /// <summary>
        /// Sets the singleton and finds the "Window" child in Awake, so both are ready before any
        /// Start runs and before showPanel toggles the window.
        /// </summary>
        void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;

            // The label shows a "v" prefix followed by the application version from the player
            // settings.
            labelVersion.text = "v" + Application.version;

            // 设置画质等级
            QualitySettings.SetQualityLevel(6);
        }

        /// <summary>
        /// Registers the click handlers and the network reply handlers, then calls refresh once.
        /// The handlers have to exist before any request is sent, or its reply would go unhandled.
        /// </summary>
        void Start()
        {
            // 注册按钮回调函数
            UIEventListener.Get(btnLogin).onClick = delegate (GameObject go)
            {
                clkLogin();
            };

            UIEventListener.Get(btnExperience).onClick = delegate (GameObject go)
            {
                clkExperLogin();
            };

            // 关闭重名列表
            UIEventListener.Get(duplicateMask).onClick = delegate (GameObject go)
            {
                duplicateWindow.SetActive(false);
            };

            // Tapping the account field opens the in-game Keyboard in mode 0. onAccountInputFinish
            // writes the edited text back.
            UIEventListener.Get(inputStudentID.gameObject).onClick = delegate (GameObject go)
            {
                clkInputAccout();
            };

            inputStudentID.SetOpenChinessInputCharDeal(true);
            inputPassword.SetOpenChinessInputCharDeal(true);

            // Restores the saved special flag before refresh, so the logo check at startup can act
            // on it.
            if (PlayerPrefs.HasKey("specialflag"))
            {
                Global.specialflag = PlayerPrefs.GetInt("specialflag");
            }

            // Maps message ids to handlers: 22003 is the login reply, 22001 the account-to-user-ID
            // reply, 22002 the pinyin match list, 22010 the logout reply and 14002 the face-match
            // reply.
            MessageManager.register(22003, recLogin);
            MessageManager.register(22001, recLoginByAccount);
            MessageManager.register(22002, recLoginByInitial);
            MessageManager.register(22010, recLogout);
            MessageManager.register(14002, recLoginByFaceDetect);

            refresh();
        }

        /// <summary>
        /// showPanel calls this again each time the window opens, so the camera buttons and the
        /// logo follow the current global settings.
        /// </summary>
        public void refresh()
        {
            checkCamera();
            // Only flag value 2 swaps in the special logo; every other value leaves the logo
            // unchanged.
            if (Global.specialflag == 2)
            {//显示特殊logo
                showSpecial2();
            }
        }

        //检查摄像头
        void checkCamera()
        {
            // Face mode is reset to false first and set to true only when at least one camera is
            // found. With no camera, this method leaves the QR and face buttons untouched and does
            // not wire them.
            MainPanel.instance.SetIsFace(false);
            DebugManager.instance.addLog("WebCamTexture.devices.Length = " + WebCamTexture.devices.Length);
            if (WebCamTexture.devices.Length > 0)
            {
                btnQrcode.gameObject.SetActive(true);

                // The QR button is shown whenever a camera exists, but the face button only on
                // devices that are not private.
                if (!Global.isPrivateDevice())
                {
                    btnFace.gameObject.SetActive(true);
                }

                // 摄像头判断
                MainPanel.instance.SetIsFace(true);

                // 如果特殊学校不需要 - 将二维码登录和人脸识别关闭
                if (Global.chgPanelSchList.Contains(Global.schoolID) || Global.schoolType == 1)
                {
                    btnQrcode.gameObject.SetActive(false);
                    btnFace.gameObject.SetActive(false);
                }

                //处理二维码登录
                UIEventListener.Get(btnQrcode).onClick = delegate (GameObject go)
                {
                    // The QR flow runs in order: scan, then connect, then send. The decoded text
                    // is sent only from inside the connect callback, so the request goes out on an
                    // open connection.
                    bFace = false;
                    GameManager.instance.scanQrcode((string txt) =>
                    {
                        GameManager.instance.connectServer(() =>
                        {
                            reqLoginByQrcode(txt);
                        });
                    });

                };

                //处理人脸识别登录
                UIEventListener.Get(btnFace).onClick = delegate (GameObject go)
                {
                    // The face flow starts the camera capture right away. The server connection is
                    // opened later, only after the image has been uploaded.
                    bFace = true;
                    reqLoginByFaceDetect();
                };

                foreach (var dev in WebCamTexture.devices)
                {
                    DebugManager.instance.addLog("device camera: " + dev.name + " " + dev.isFrontFacing);
                }
            }
        }

        //打开/关闭窗口
        public void showPanel(bool bShow)
        {
            // Showing the window also sets the game state, reruns refresh, switches the background
            // and plays the music keyed by this GameObject's name.
            window.SetActive(bShow);
            if (bShow)
            {
                Global.gameState = GameState.Login;
                refresh();
                BgManager.instance.show(BgManager.BgTex.Login);
                SoundManager.instance.playBgm(name);

                //特殊学校未用
                if (Global.schoolType == 1 && Global.schoolID > 0)
                {
                    // The trial-login button appears only when schoolType is 1 and a positive
                    // school ID is set; in every other case it is hidden.
                    btnExperience.SetActive(true);
                }
                else
                {
                    btnExperience.SetActive(false);
                }
            }
        }

        //处理登陆按钮
        void clkLogin()
        {
            // Command words are checked first, so they work even when version or asset checks
            // would fail. A true result means a command ran, and no login is attempted.
            if (checkBackdoor(inputPassword.value) == true)
            {
                return;
            }

            // An empty versionInfo means the version check has not succeeded. Dialog type 2 offers
            // a retry that runs the check again.
            if (GameManager.instance.versionInfo.Count == 0)
            {
                ConfirmPanel.instance.show("获取版本信息失败，是否重试？", 2, () => { GameManager.instance.checkVersion(); });
                return;
            }

            // All three managers must exist before a login; if any is missing, the user is offered
            // a fresh asset download.
            if (SoundManager.instance == null || ChildMgr.instance == null || EffectManager.instance == null)
            {
                ConfirmPanel.instance.show("资源初始化失败，请重新下载", 1, () => { GameManager.instance.startInitAsset(); });
                return;
            }

            // Checks run in order and only the first failure is shown: empty account, then empty
            // password, then an account that fails the letters-and-digits pattern.
            if (inputStudentID.value.Length == 0)
            {
                ConfirmPanel.instance.show("请输入账号", 1);
            }
            else if (inputPassword.value.Length == 0)
            {
                ConfirmPanel.instance.show("请输入密码", 1);
            }
            else if (!regexNumberLetter.IsMatch(inputStudentID.value))
            {
                ConfirmPanel.instance.show("账号只能输入由数字和字母组成", 1);
            }
            else // check sudent ID
            {
                // Passing the checks only opens the connection. The first request, which asks for
                // the user ID, goes out from its callback.
                GameManager.instance.connectServer(() =>
                {
                    reqLoginByAccount();
                });
            }
        }

        // 处理试用登录
        void clkExperLogin()
        {
            // Repeats the version and asset checks of clkLogin but skips every account and
            // password check.
            if (GameManager.instance.versionInfo.Count == 0)
            {
                ConfirmPanel.instance.show("获取版本信息失败，是否重试？", 2, () => { GameManager.instance.checkVersion(); });
                return;
            }

            if (SoundManager.instance == null || ChildMgr.instance == null || EffectManager.instance == null)
            {
                ConfirmPanel.instance.show("资源初始化失败，请重新下载", 1, () => { GameManager.instance.startInitAsset(); });
                return;
            }

            GameManager.instance.connectServer(() =>
            {
                // The trial login sends an empty account and user ID, so its hash is built from
                // only the fixed infix and whatever the password field holds.
                reqLogin(string.Empty, string.Empty, LoginWay.Experience);
            });
        }

        //清除界面
        void Clear()
        {
            // Empties both input fields.
            inputPassword.value = string.Empty;
            inputStudentID.value = string.Empty;
        }

        void ClearCache()
        {
            // Clears Unity's cache of downloaded asset bundles.
            Caching.ClearCache();
        }

        void ClearAll()
        {
            Clear();
        }

        //请求用户登录账号
        private void reqLoginByAccount()
        {
            // First step of account login. On private devices it queues an onLogin action that
            // saves the account and a hash built from Global.userData.userID. This works because
            // recLogin sets userID before it runs onLogin. The action also removes any saved
            // "password2".
            if (Global.isPrivateDevice())
            {
                onLogin = delegate ()
                {
                    PlayerPrefs.SetString("account", inputStudentID.value);
                    PlayerPrefs.SetString("password", HttpManager.instance.makeMD5(Global.userData.userID + "@jalvoto@" + inputPassword.value.ToLower()));
                    PlayerPrefs.DeleteKey("password2");
                    PlayerPrefs.Save();
                };
            }

            BookMsg.ReqGetUserID req = new BookMsg.ReqGetUserID();
            // Only the lowercased account goes in this request. The server answers with the
            // numeric user ID that the password hash needs.
            req.code = inputStudentID.value.ToLower();
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        //接收用户登录账号
        private void recLoginByAccount(int id, byte[] data)
        {
            // On result 1 the real login request follows on the same connection. Any other result
            // disconnects and shows the same message as a wrong password.
            BookMsg.RecGetUserID rec = new BookMsg.RecGetUserID(data);
            if (rec.result == 1)
            {
                // The account is passed as typed, not lowercased, and the user ID as a decimal
                // string for hashing.
                reqLogin(inputStudentID.value, rec.userID.ToString(), LoginWay.Account);
            }
            else
            {
                GameManager.instance.disconnectServer();
                ConfirmPanel.instance.show("账号或密码错误", 1);
            }
        }

        //检查平台
        private void checkPlatform()
        {
            // Android maps to "android", iPhone and the macOS editor to "ios", the Windows editor
            // and player to "pc", and anything else to "unknown".
            if (Application.platform == RuntimePlatform.Android) platform = "android";
            else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) platform = "ios";
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) platform = "pc";
            else platform = "unknown";
        }

        //请求用户登录
        private void reqLogin(string account, string userID, LoginWay way)
        {
            // Shared final request for account, pinyin and trial logins. It records loginWay so
            // autoLogin can repeat the same path later.
            checkPlatform();

            loginWay = way;

            BookMsg.ReqNewLogin req = new BookMsg.ReqNewLogin();

            req.action = (byte)way;
            req.code = account;
            // The hash is MD5 of the user ID, a fixed infix and the lowercased password. For user
            // 123 and password "Abc" it hashes "123@jalvoto@abc", so the password is not case
            // sensitive.
            req.pwd = HttpManager.instance.makeMD5(userID + "@jalvoto@" + inputPassword.value.ToLower());
            req.schoolID = (uint)Global.schoolID;
            req.platform = platform;
            req.machineCode = Global.mac;
            req.version = Application.version;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        //自动登录
        public void autoLogin()
        {
            // Pinyin reuses the account path because its save action writes the same "account" and
            // "password" keys. Face, Experience and None do nothing here.
            switch (loginWay)
            {
                case LoginWay.Account:
                case LoginWay.Pinyin:
                    autoLoginByAccout();
                    break;
                case LoginWay.Qrcode:
                    autoLoginByQrCode();
                    break;
            }
        }

        //自动登录 
        public void autoLoginByAccout()
        {
            // Sends the stored hash from "password" exactly as saved and does not hash it again.
            // It also refills the visible fields from PlayerPrefs.
            checkPlatform();

            var account = PlayerPrefs.GetString("account");
            inputStudentID.value = account;

            var password2 = PlayerPrefs.GetString("password2");
            inputPassword.value = password2;

            loginWay = LoginWay.Account;
            BookMsg.ReqNewLogin req = new BookMsg.ReqNewLogin();

            // Always sent as Account, even when the saved login came from pinyin.
            req.action = (byte)LoginWay.Account;
            req.code = account;
            req.pwd = PlayerPrefs.GetString("password");
            req.schoolID = (uint)Global.schoolID;
            req.platform = platform;
            req.machineCode = Global.mac;
            req.version = Application.version;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void autoLoginByQrCode()
        {
            // Sends the remembered QR text again without opening the camera.
            reqLoginByQrcode(qrCode);
        }

        //请求二维码登录
        void reqLoginByQrcode(string qrcode)
        {
            // QR login needs no password, so the request has no pwd. The code is stored so that
            // autoLogin can replay it.
            checkPlatform();

            loginWay = LoginWay.Qrcode;
            qrCode = qrcode;

            BookMsg.ReqNewLogin req = new BookMsg.ReqNewLogin();
            req.action = (byte)LoginWay.Qrcode;
            req.code = qrcode;
            req.schoolID = (uint)Global.schoolID;
            req.platform = platform;
            req.machineCode = Global.mac;
            req.version = Application.version;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        //接收用户登录
        private void recLogin(int id, byte[] data)
        {
            // Shared reply for account, pinyin, QR and trial logins, with result 1 meaning
            // success.
            BookMsg.RecNewLogin rec = new BookMsg.RecNewLogin(data);

            if (rec.result == 1)
            {
                Global.userData.userID = (int)rec.userID;
                Global.userData.account = rec.account;
                Global.userData.name = rec.name;
                Global.userData.schoolID = (int)rec.schoolID;
                Global.userData.schoolName = rec.schoolName;
                Global.userData.gradeID = (int)rec.gradeID;
                Global.userData.gradeNo = rec.gradeNo;
                Global.userData.classID = (int)rec.classID;
                Global.userData.classNo = rec.classNo;
                Global.userData.gold = (int)rec.gold;
                Global.userData.star = (int)rec.star;
                Global.userData.sex = rec.sex;
                Global.userData.pet = (int)rec.pet;
                Global.userData.cloth = (int)rec.cloth;
                Global.gameData.lastBookID = (int)rec.lastBookID;
                Global.gameData.lastChapterID = (int)rec.lastChapterID;
                Global.userData.checkinDay = rec.checkinDay;
                Global.userData.checkinCount = (int)rec.checkinCount;
                Global.userData.fingerFlag = rec.fingerFlag == 1;
                Global.userData.userType = (UserData.UserType)rec.userType;
                Global.userData.haveNewNotice = rec.newNotice;
                Global.userData.haveNewTask = rec.newTask;
                // The login moment is recorded on the unscaled real-time clock since app start,
                // not as a date.
                Global.userData.loginTime = Time.realtimeSinceStartup;
                Global.userData.qrCodeString = rec.qrCodeString;
                Global.userData.schoolType = rec.schoolType;

                // Trial-class schools get a default of 300 seconds. A "touristTime" entry in the
                // config list below replaces it.
                if(Global.userData.schoolType == 1)
                {//特殊学校 - 试听班
                    //默认5分钟
                    MainPanel.instance.totalSeconds = 300;
                }

                Global.specialflag = rec.specialFlag;
                Global.setSpecialSchool();
                if (Global.specialflag != 0)
                {
                    DebugManager.instance.addLog("special school: " + Global.specialflag);
                }


                // parse config
                foreach (BookMsg.ConfigInfo conf in rec.listConfig)
                {

                    // Unknown keys are ignored. A value that int.Parse or float.Parse cannot read
                    // throws, and the rest of this handler does not run.
                    if (conf.key == "timeLimitInDay")
                    {
                        //防沉迷时间
                        Global.gameData.antiAddiction = int.Parse(conf.value);
                    }
                    else if (conf.key == "grade123GuanTime")
                    {
                        //答题时间 1-6
                        Global.gameData.answerTimeLower = int.Parse(conf.value);

                    }
                    else if (conf.key == "grade456GuanTime")
                    {
                        Global.gameData.answerTimeUpper = int.Parse(conf.value);
                    }
                    else if (conf.key == "pvpGradeMatch0Time")
                    {
                        // The stored selection time is four less than the configured value: "20"
                        // becomes 16.
                        Global.gameData.selectionTime = int.Parse(conf.value) - 4;
                    }
                    else if (conf.key == "pkGradeMatchRefreshTime")//多人对战
                    {
                        Global.gameData.schoolPKTime = float.Parse(conf.value);
                    }
                    else if (conf.key == "playTime")//多人对战
                    {
                        Global.gameData.playTime = int.Parse(conf.value);
                    }
                    else if (conf.key == "restTime")//多人对战
                    {
                        Global.gameData.restTime = int.Parse(conf.value);
                    }
                    else if (conf.key == "noPlayTime1")//多人对战
                    {
                        Global.gameData.noPlayTime1 = int.Parse(conf.value);
                    }
                    else if (conf.key == "noPlayTime2")//多人对战
                    {
                        Global.gameData.noPlayTime2 = int.Parse(conf.value);
                    }
                    else if (conf.key == "touristTime")
                    {//特殊学校试用时间
                        // Replaces the 300-second trial default set above.
                        MainPanel.instance.totalSeconds = int.Parse(conf.value);
                    }

                    // Runs once per config entry, so the flag ends up false whenever the list has
                    // any entries.
                    BlackPanel.instance.isGetTime = false;

                }

                // No time left today shows a message and returns before bag items, notices, time
                // sync and onLogin are applied. The hours shown are antiAddiction/360 in integer
                // division, then divided by 10: 5400 gives 15, so 1.5 hours; 5500 also gives 1.5.
                if (rec.leftTimeInDay <= 0)
                {
                    ConfirmPanel.instance.show("今天累计在线时间已经超过" + Global.gameData.antiAddiction / 360 / 10.0f + "小时，请赶快去休息，明天再来！", 1, () =>
                    {
                        DownloadPanel.instance.hide();
                        instance.showPanel(true);
                    });
                    return;
                }
                else
                {
                    // The remaining daily seconds start the anti-addiction timer.
                    AntiAddiction.instance.begin(rec.leftTimeInDay);
                }


                //bag
                foreach (BookMsg.BagInfo item in rec.listBag)
                {
                    // Items the local data tables do not know are skipped rather than added to the
                    // bag.
                    var itemData = DataManager.instance.getItemData((int)item.itemID);
                    if (itemData == null) continue;
                    Global.userData.addItem((int)item.itemID, (int)item.itemCount, true);
                }

                //解析通知
                foreach (BookMsg.AnnounceInfo msg in rec.listNotice)
                {
                    AnnouncePanel.instance.show((int)msg.noticeID, msg.type, msg.note);
                }

                //时间同步
                var serTime = DateTime.Parse(rec.serverTime);
                // Stores the server clock as it was at app start. If the reply says 10:00:00 at
                // 120 s since startup, 09:58:00 is stored, and adding the current
                // realtimeSinceStartup gives the current server time. DateTime.Parse uses the
                // device's current culture.
                Global.serverTime = serTime.AddSeconds(-Time.realtimeSinceStartup);

                //完成登录
                if (onLogin != null)
                {
                    // Runs only after userData is filled, so a save action that hashes userID uses
                    // the new ID. Clearing it keeps it from running on a later login.
                    onLogin();
                    onLogin = null;
                }

                // 每次登陆时界面排行榜都归到第一页
                RankPanel.instance.page = RankPanel1.instance.page = 1;

                //关闭读取界面
                DownloadPanel.instance.hide();
                // The login window closes before the next panel opens. Teachers go to the
                // school-PK create panel and everyone else to the main panel.
                instance.showPanel(false);
                if (Global.userData.userType == UserData.UserType.Teacher)
                {
                    SchoolPKCreatePanel.instance.showPanel(true);
                }

                else
                {
                    if (Global.userData.userType == UserData.UserType.Tourist)
                    {//特殊学校 - 体验课程倒计时
                        // The countdown coroutine runs on this component, so StopAllCoroutines in
                        // logout ends it.
                        StartCoroutine(MainPanel.instance.countdown());
                        ConfirmPanel.instance.showTips("温馨提示");
                    }

                    MainPanel.instance.login();
                }

            }
            else
            {
                // Every failure disconnects first. Afterward the download panel is hidden and this
                // panel is shown again, whatever the code.
                GameManager.instance.disconnectServer();

                if (rec.result == -1)
                {
                    ConfirmPanel.instance.show("账号或密码错误", 1);
                    onLogin = null;
                    // A wrong password also drops the pending save action and empties the password
                    // field.
                    inputPassword.value = string.Empty;
                }
                else if (rec.result == -2)
                {
                    ConfirmPanel.instance.show("无效的二维码", 1);
                }
                else if (rec.result == -3)
                {
                    ConfirmPanel.instance.show("指纹匹配失败", 1);
                }
                else if (rec.result == -4)
                {
                    ConfirmPanel.instance.show("当前版本太低，请更新版本", 1, () => { GameManager.instance.checkVersion(); });
                }
                else if (rec.result == -6)
                {
                    // Quit times are packed as HHMM: 2230 shows as "22:30", and 700 as "7:00"
                    // because of the two-digit minute format.
                    string showTime1 = rec.quitTime1 / 100 + ":" + (rec.quitTime1 % 100).ToString("D2");
                    string showTime2 = rec.quitTime2 / 100 + ":" + (rec.quitTime2 % 100).ToString("D2");

                    if (rec.quitType == 1)
                    {
                        // A start hour greater than the end hour means the window crosses
                        // midnight, so the end time gets the next-day prefix: 22 > 7. When both
                        // hours are equal, no prefix is added. quitType 1 and 2 differ only in the
                        // second line, and other types show nothing.
                        if (rec.quitTime1 / 100 > rec.quitTime2 / 100)
                        {
                            showTime2 = "次日" + showTime2;
                        }

                        ConfirmPanel2.instance.show("每日" + showTime1 + "-" + showTime2 + "之间是系统休息时间！", "休息一下再来玩吧！", false, 5);
                    }
                    else if (rec.quitType == 2)
                    {
                        if (rec.quitTime1 / 100 > rec.quitTime2 / 100)
                        {
                            showTime2 = "次日" + showTime2;
                        }

                        ConfirmPanel2.instance.show("每日" + showTime1 + "-" + showTime2 + "之间是系统休息时间！", "快去睡觉吧，早睡早起身体好！", false, 5);
                    }
                }
                else
                {
                    // Every other code, including 0 and -5, gets the generic failure message.
                    ConfirmPanel.instance.show("登陆失败", 1);
                }

                DownloadPanel.instance.hide();
                instance.showPanel(true);
            }
        }

        //请求退出登录
        public void reqLogout(Action callback = null)
        {
            // Does nothing while the login window is up. In that case the callback is not stored
            // and never runs.
            if (window.activeInHierarchy)
            {
                //登录界面
                return;
            }

            this.onLogout = callback;

            BookMsg.ReqLogout req = new BookMsg.ReqLogout();
            req.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        //接受退出登录
        private void recLogout(int id, byte[] data)
        {
            // Only result 1 counts as a logout. On school devices it also erases the saved account
            // and both password keys and clears the fields, so the next user starts empty.
            BookMsg.RecLogout rec = new BookMsg.RecLogout(data);
            if (rec.result == 1)
            {
                Global.logOut();

                if (Global.isSchoolDevice())
                {
                    PlayerPrefs.DeleteKey("account");
                    PlayerPrefs.DeleteKey("password");
                    PlayerPrefs.DeleteKey("password2");
                    PlayerPrefs.Save();
                    inputPassword.value = string.Empty;
                    inputStudentID.value = string.Empty;
                }

                if (onLogout != null)
                {
                    onLogout();
                    onLogout = null;
                }
            }
        }

        //退出登录
        public void logout()
        {
            // Returns to the login screen locally without a server request. Stopping all
            // coroutines ends the trial countdown.
            ChildMgr.instance.hide();
            showPanel(true);
            StopAllCoroutines();
        }

        #region Initial login

        //请求拼音首字母登录
        private void reqLoginByInitial()
        {
            // Sends the lowercased account-field text as pinyin initials, together with the school
            // ID, and marks the login as Pinyin.
            BookMsg.ReqGetUserPinyin req = new BookMsg.ReqGetUserPinyin();
            loginWay = LoginWay.Pinyin;
            req.schoolID = (uint)Global.schoolID;
            req.pinyin = inputStudentID.value.ToLower();
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        //接收拼音首字母登录
        private void recLoginByInitial(int id, byte[] data)
        {
            // An empty list means no match. Otherwise the duplicate list is rebuilt with one entry
            // per matching student.
            BookMsg.RecGetUserPinyin rec = new BookMsg.RecGetUserPinyin(data);
            if (rec.listPinyin.Count == 0)
            {//findID = 0
                ConfirmPanel.instance.show("无效账号", 1);
            }
            else
            {
                //清空列表项
                List<Transform> list = gridName.GetChildList();
                foreach (Transform t in list)
                {
                    Destroy(t.gameObject);
                }

                //生成名字列表
                foreach (BookMsg.PinyinInfo pinyin in rec.listPinyin)
                {
                    // Keeps all but the last six characters and masks them: "ab12345678" shows as
                    // "ab12******".
                    string account = pinyin.account.Substring(0, pinyin.account.Length - 6) + "******";
                    GameObject go = NGUITools.AddChild(gridName.gameObject, prefabName);
                    UILabel lbName = go.transform.Find("Name").GetComponent<UILabel>();
                    lbName.text = Global.getClass(pinyin.gradeNo, pinyin.classNo) + " " + pinyin.name + " " + account;
                    // Each entry's handler uses its own pinyin record. A click reconnects, queues
                    // the private-device save, and logs in with that student's account and user
                    // ID.
                    UIEventListener.Get(go).onClick = delegate (GameObject g)
                    {
                        duplicateWindow.SetActive(false);

                        // deal with private machine
                        if (Global.isPrivateDevice())
                        {
                            onLogin = delegate ()
                            {
                                PlayerPrefs.SetString("account", pinyin.account);
                                PlayerPrefs.SetString("password", HttpManager.instance.makeMD5(pinyin.userID.ToString() + "@jalvoto@" + inputPassword.value.ToLower()));
                                PlayerPrefs.Save();
                            };
                        }

                        GameManager.instance.connectServer(() =>
                        {
                            reqLogin(pinyin.account, pinyin.userID.ToString(), LoginWay.Pinyin);
                        });
                    };
                }

                // The grid is laid out again and the scroll view reset, so the new list starts at
                // the top.
                gridName.repositionNow = true;
                gridName.transform.parent.GetComponent<UIScrollView>().ResetPosition();

                duplicateWindow.SetActive(true);
            }

            // Runs in both branches, because the lookup is finished. Each list click opens a new
            // connection through connectServer.
            GameManager.instance.disconnectServer();
        }

        #endregion

        //命令开关
        public bool checkBackdoor(string txt)
        {
            // Lowercasing makes the command words case-insensitive. Each command that runs returns
            // true, which makes clkLogin stop before any login.
            txt = txt.ToLower();

            if (txt == "sxlmlogon")
            {
                DebugManager.instance.isShow = true;
                return true;
            }

            if (txt == "sxlmlogoff")
            {
                DebugManager.instance.isShow = false;
                return true;
            }

            if (txt == "sxlmscanqrcode")
            {
                GameManager.instance.scanQrcode((t) =>
                {
                    ConfirmPanel.instance.show(t, 1);
                });
                return true;
            }

            if (txt == "sxlmsendlog")
            {
                DebugManager.instance.sendLog();
                return true;
            }

            if (txt == "sxlmpvp")
            {
                showPanel(false);
                PvpMainPanel.instance.showPanel(true);
                return true;
            }

            if (txt == "sxlmdebug")
            {
                // Debug mode is saved as the "debug" key. "sxlmrelease" below removes that key.
                Global.setRelease(false);
                PlayerPrefs.SetInt("debug", 1);
                DebugManager.instance.addLog("debug ");
                return true;
            }

            if (txt == "sxlmrelease")
            {
                Global.setRelease(true);
                DebugManager.instance.addLog("release ");

                if (PlayerPrefs.HasKey("debug"))
                {
                    PlayerPrefs.DeleteKey("debug");
                }

                return true;
            }

            if (txt == "sxlmcleancache")
            {
                // Deletes all PlayerPrefs, including any saved account and password hash, along
                // with the asset cache.
                UnityEngine.Caching.ClearCache();
                PlayerPrefs.DeleteAll();
                return true;
            }

            if (txt == "sxlmfacelogin")
            {
                reqLoginByFaceDetect();
                return true;
            }

            if (txt == "sxlmfacereg")
            {
                MainPanel.instance.reqLoginByFaceReg();
                return true;
            }

            if (txt.Contains("sxlmblack"))
            {
                // The number after the nine-letter command is read as an integer: "sxlmblack30"
                // sets 30 and saves it as "black". The command is found anywhere in the text.
                string t = txt.Substring(9);
                BlackPanel.instance.blackTime = int.Parse(t);
                Debug.Log(BlackPanel.instance.blackTime);
                PlayerPrefs.SetInt("black", BlackPanel.instance.blackTime);
                return true;
            }

            if (txt.Contains("sxlmquit"))
            {
                // The same pattern after the eight-letter command: "sxlmquit15" sets the auto-quit
                // time to 15 seconds and saves it as "quitTime".
                string t = txt.Substring(8);
                BlackPanel.instance.schReLogTime = int.Parse(t);
                PlayerPrefs.SetInt("quitTime", int.Parse(t));
                ConfirmPanel.instance.show("成功设置自动退出时间" + BlackPanel.instance.schReLogTime + "秒", 1);
                return true;
            }

            // Only reached when no command matched.
            PlayerPrefs.Save();

            return false;
        }

        void showSpecial2()
        {
            // Swaps in the special logo sprite at 772 by 220 and moves it 360 units up.
            spriteLogo.spriteName = "LOGO互动阅读测试平台";
            spriteLogo.width = 772;
            spriteLogo.height = 220;
            spriteLogo.transform.localPosition = new Vector3(0, 360, 0);
        }


        /// <summary>
        /// Disables the background, UI and download cameras found by their scene paths. The
        /// background is looked up with and without the "(Clone)" suffix. onStopwork turns the same
        /// cameras back on once the QrCode prefab stops.
        /// </summary>
        void reqLoginByFaceDetect()
        {
            //摄像头关闭
            GameObject obj = GameObject.Find("UI Bg(Clone)/Camera");
            if (obj == null)
            {
                obj = GameObject.Find("UI Bg/Camera");
            }

            if (obj != null)
            {
                obj.GetComponent<Camera>().enabled = false;
            }

            obj = GameObject.Find("UI Root/Camera");
            if (obj != null)
            {
                obj.GetComponent<Camera>().enabled = false;
            }

            obj = GameObject.Find("Download/Camera");
            if (obj != null)
            {
                obj.GetComponent<Camera>().enabled = false;
            }


            // The capture prefab is loaded from Resources; the decoder inside it reports the face
            // image and its stop event.
            GameObject qrCodeObj = Instantiate(Resources.Load("QrCode")) as GameObject;
            QRCodeDecodeController decoder = qrCodeObj.GetComponentInChildren<QRCodeDecodeController>();

            decoder.onStopwork += (string txt) =>
            {
                GameObject obj1 = GameObject.Find("UI Bg(Clone)/Camera");
                if (obj1 == null)
                {
                    obj1 = GameObject.Find("UI Bg/Camera");
                }

                if (obj1 != null)
                {
                    obj1.GetComponent<Camera>().enabled = true;
                }

                obj1 = GameObject.Find("UI Root/Camera");
                if (obj1 != null)
                {
                    obj1.GetComponent<Camera>().enabled = true;
                }

                obj1 = GameObject.Find("Download/Camera");
                if (obj1 != null)
                {
                    obj1.GetComponent<Camera>().enabled = true;
                }
            };

            //上传人脸识别图像
            decoder.SetFace((byte[] bytes) =>
            {
                DebugManager.instance.addLog("upload begin time:" + Time.realtimeSinceStartup + " len:" + bytes.Length);

                // Images under 2000 bytes are rejected before any upload or connection.
                if (bytes.Length < 2000)
                {
                    ConfirmPanel.instance.show("图像识别失败", 1);
                    return;
                }

                // A new random name is made for each capture. The upload path, the log line and
                // the server request all read it after this reset.
                FaceManager.instance.ResetRandomNameString();
                Uri uploadUri = new Uri(Global.ftpUrl + "pic/" + FaceManager.instance.GetRandomNameString() + ".jpg");

                // The FTP upload is synchronous and blocks the calling thread until the server
                // responds. Exceptions from the request are not caught here.
                FtpWebRequest reqFTP = WebRequest.Create(uploadUri) as FtpWebRequest;
                reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                reqFTP.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", Global.ftpPwd);
                reqFTP.UseBinary = true; 
                reqFTP.UsePassive = true;
                reqFTP.KeepAlive = false;
                reqFTP.ContentLength = bytes.Length;

                Stream strm = reqFTP.GetRequestStream();
                strm.Write(bytes, 0, bytes.Length);
                strm.Close();

                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                response.Close();

                DebugManager.instance.addLog("upload file " + FaceManager.instance.GetRandomNameString() + ".jpg" + " time:" + Time.realtimeSinceStartup);

                // The server is contacted only after the upload call returns, so the request names
                // a file that has already been sent.
                GameManager.instance.connectServer(() =>
                {
                    // send message	
                    BookMsg.ReqFaceDetectLogin req = new BookMsg.ReqFaceDetectLogin();
                    req.facename = FaceManager.instance.GetRandomNameString();
                    req.schoolID = (uint)Global.schoolID;
                    NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);

                    DebugManager.instance.addLog("facename = " + req.facename + ", schoolID = " + req.schoolID);

                    return;
                });

            });
        }

        public bool IsFaceMode()
        {
            // Reports whether the last capture started from the face flow.
            return bFace;
        }

        private void recLoginByFaceDetect(int id, byte[] data)
        {
            // Here result 0 means success, unlike the login reply. The connection is closed at
            // once because the user must still type a password.
            loginWay = LoginWay.Face;

            BookMsg.RecFaceDetectLogin rec = new BookMsg.RecFaceDetectLogin(data);

            DebugManager.instance.addLog("RecFaceDetectLogin " + rec.result + " " + rec.listFaceDetect.Count);

            GameManager.instance.disconnectServer();

            DebugManager.instance.addLog("当前的账号数量是: " + rec.listFaceDetect.Count);

            if (rec.result != 0)
            {
                // Both retry dialogs set face mode and start a new capture.
                ConfirmPanel.instance.show("未识别到有效图像，是否重试？", 2, () => { bFace = true; reqLoginByFaceDetect(); });
            }
            else if (rec.listFaceDetect.Count <= 0)
            {
                ConfirmPanel.instance.show("该图像未绑定有效账号，是否重试？", 2, () => { bFace = true; reqLoginByFaceDetect(); });
            }
            else if (rec.listFaceDetect.Count == 1)
            {
                DebugManager.instance.addLog("face login " + rec.listFaceDetect[0].account + " " + rec.listFaceDetect[0].userID);
                // A single match fills in the account. The user then types a password and logs in
                // through the normal account button.
                inputStudentID.value = rec.listFaceDetect[0].account;
                ConfirmPanel.instance.show("人脸识别成功，请输入密码", 1);
            }
            else
            {
                //清空列表项
                List<Transform> list = gridName.GetChildList();
                foreach (Transform t in list)
                {
                    Destroy(t.gameObject);
                }

                foreach (BookMsg.FaceDetectInfo face in rec.listFaceDetect)
                {
                    string account = face.account.Substring(0, face.account.Length - 6) + "******";

                    GameObject go = NGUITools.AddChild(gridName.gameObject, prefabName);
                    UILabel lbName = go.transform.Find("Name").GetComponent<UILabel>();
                    // Face-list entries show class and name only. A click fills in that student's
                    // account and asks for the password.
                    lbName.text = Global.getClass(face.gradeNo, face.classNo) + " " + face.name;
                    UIEventListener.Get(go).onClick = delegate (GameObject g)
                    {
                        duplicateWindow.SetActive(false);

                        inputStudentID.value = face.account;
                        ConfirmPanel.instance.show("人脸识别成功，请输入密码", 1);
                    };
                }

                // The grid is laid out again and the scroll view reset, so the face list starts at
                // the top.
                gridName.repositionNow = true;
                gridName.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                duplicateWindow.SetActive(true);
            }
        }


        void clkInputAccout()
        {
            // Opens the in-game Keyboard in mode 0 with the current account text. The edited value
            // comes back through onAccountInputFinish.
            Keyboard.instance.show(0, inputStudentID.value, onAccountInputFinish);
        }

        void clkInputPassword()
        {
            // Same as the account field but in mode 1, writing back through onPasswordInputFinish.
            Keyboard.instance.show(1, inputPassword.value, onPasswordInputFinish);
        }

        void onAccountInputFinish(string value)
        {
            // Writes the keyboard result into the account field.
            inputStudentID.value = value;
        }

        void onPasswordInputFinish(string value)
        {
            // Writes the keyboard result into the password field.
            inputPassword.value = value;
        }
    }
}
