/*
 * Drives the game's main menu screen. Awake caches child windows and the static instance. Start
 * wires each button either to another panel or to a local settings tab, and registers handlers for
 * server messages. showPanel switches the screen on or off, refreshing user info, red-point
 * badges, the idle animation loop and the tourist countdown. Password change, face registration
 * and tourist logout send requests through NetManager to the game server, and the matching rec
 * handlers update the UI when replies arrive. Each method first checks its static XLua
 * DelegateBridge and, when one is set, runs that instead of its own body.
 */
namespace BookGame {
    using System;
    using System.Collections;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using UnityEngine;
    using XLua;

    public class MainPanel : MonoBehaviour {
        /// <summary>
        /// Set in Awake, so a later MainPanel's Awake would replace it. The retry callback in
        /// recLoginByFaceLiveness reaches the screen through this field.
        /// </summary>
        public static MainPanel instance;
        private GameObject window;
        public GameObject btnEnter;
        public GameObject btnBag;
        public GameObject btnMall;
        public GameObject btnRank;
        public GameObject btnExamine;
        public GameObject btnReadTask;
        public GameObject btnLogout;
        public GameObject btnLastAnswer;
        public GameObject btnFinger;
        public GameObject btnAccount;
        public GameObject btnSchoolPK;
        public UILabel labelTitle;
        public UILabel labelStar;
        public UILabel labelName;
        public UILabel labelClass;
        public UISprite spriteHead;
        public GameObject btnModifyPwd;
        public GameObject windowModifyPwd;
        public UIInput inputOldPwd;
        public UIInput inputNewPwd1;
        public UIInput inputNewPwd2;
        public GameObject btnSavePwd;
        public GameObject btnCancelPwd;
        public GameObject btnSound;
        public GameObject windowSound;
        public UISlider sliderSound;
        public UISlider sliderSoundEffect;
        /// <summary>
        /// Private controls like these are not assigned in the inspector; Awake finds them by child
        /// name under their windows.
        /// </summary>
        private GameObject btnSaveSound;
        private GameObject btnCancelSound;
        public GameObject btnPvp;
        public GameObject btnFace;
        /// <summary>
        /// Written only by SetIsFace and read by IsFaceMode and checkFace; it decides whether the
        /// face button is shown.
        /// </summary>
        private bool bFace;
        public GameObject btnOption;
        public TweenPosition windowOption;
        public GameObject btnUp;
        public GameObject btnSetting;
        public GameObject windowSetting;
        public GameObject btnFingerSet;
        public GameObject windowFingerSet;
        private GameObject btnCancelFinger;
        private GameObject btnSaveFinger;
        private UILabel FingerLabel;
        public GameObject btnQRCode;
        public GameObject windowQRCode;
        public UITexture textureQRCode;
        private GameObject btnQRCodeSave;
        public GameObject btnReadBank;
        public GameObject btnNotice;
        public GameObject countDownTime;
        /// <summary>
        /// Starts at 300 seconds, which the label shows as 05:00. countdownRoutine decrements it in
        /// place, and nothing here resets it, so a second run continues from the value where the
        /// first one stopped.
        /// </summary>
        public int totalSeconds = 300;
        /// <summary>
        /// Holds the effect that showPanel(true) starts; showPanel(false) destroys it.
        /// </summary>
        private GameObject effectMainScene;
        /// <summary>
        /// One bridge per method. Each stays null unless an XLua hotfix assigns it, and while it is
        /// null the C# body runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Awake;
        private static DelegateBridge __Hotfix0_Start;
        private static DelegateBridge __Hotfix0_showPanel;
        private static DelegateBridge __Hotfix0_playIdle;
        private static DelegateBridge __Hotfix0_login;
        private static DelegateBridge __Hotfix0_refresh;
        private static DelegateBridge __Hotfix0_modifyPwd;
        private static DelegateBridge __Hotfix0_recChangePwd;
        private static DelegateBridge __Hotfix0_clkFace;
        private static DelegateBridge __Hotfix0_checkFace;
        private static DelegateBridge __Hotfix0_SetIsFace;
        private static DelegateBridge __Hotfix0_IsFaceMode;
        private static DelegateBridge __Hotfix0_recLoginByFaceLiveness;
        private static DelegateBridge __Hotfix0_reqLoginByFaceReg;
        private static DelegateBridge __Hotfix0_recNewNotice;
        private static DelegateBridge __Hotfix0_recNewTask;
        private static DelegateBridge __Hotfix0_optionUiSet;
        private static DelegateBridge __Hotfix0_countdown;
        private static DelegateBridge __Hotfix0_reqTouristLogout;
        private static DelegateBridge __Hotfix0_recTouristLogout;
        /// <summary>
        /// The constructor has no body of its own; it only gives a hotfix the chance to run.
        /// </summary>
        public MainPanel() {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            }
        }

        /// <summary>
        /// Requires windowSound, windowFingerSet and windowQRCode to be assigned in the inspector,
        /// because the private buttons and label are looked up under them. A missing child name
        /// makes Find return null, and the .gameObject access then throws.
        /// </summary>
        private void Awake() {
            DelegateBridge bridge = __Hotfix0_Awake;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                instance = this;
                this.window = base.transform.Find("Window").gameObject;
                this.btnSaveSound = this.windowSound.transform.Find("SaveButton").gameObject;
                this.btnCancelSound = this.windowSound.transform.Find("CancelButton").gameObject;
                this.btnSaveFinger = this.windowFingerSet.transform.Find("SaveButton").gameObject;
                this.btnCancelFinger = this.windowFingerSet.transform.Find("CancelButton").gameObject;
                this.FingerLabel = this.windowFingerSet.transform.Find("Label").GetComponent<UILabel>();
                this.btnQRCodeSave = this.windowQRCode.transform.Find("SaveButton").gameObject;
            }
        }

        /// <summary>
        /// Only returns the enumerator, so the caller must start it with StartCoroutine. When a
        /// hotfix is set, the hotfix supplies the enumerator instead.
        /// </summary>
        public IEnumerator countdown() {
            DelegateBridge bridge = __Hotfix0_countdown;
            return ((bridge == null) ? this.countdownRoutine() : bridge.__Gen_Delegate_Imp6(this));
        }

        private IEnumerator countdownRoutine() {
            // The label is looked up once, before the loop, and reused on every tick.
            UILabel labelTime = this.countDownTime.transform.Find("Time").GetComponent<UILabel>();
            // The routine waits one second, then decrements and redraws. From 300, the first tick
            // gives 299, shown as 299/60 = 4 and 299%60 = 59, so "04:59". At 0 the label reads
            // "00:00" and the loop ends. If totalSeconds is already 0 or less, the routine skips
            // the loop and goes straight to the logout request.
            while (this.totalSeconds > 0) {
                yield return new WaitForSeconds(1f);
                this.totalSeconds = this.totalSeconds - 1;
                labelTime.text = $"{this.totalSeconds / 60:D2}:{this.totalSeconds % 60:D2}";
            }
            // When time runs out, the routine asks the server to log the tourist out;
            // recTouristLogout handles the reply.
            this.reqTouristLogout();
        }

        public bool IsFaceMode() {
            DelegateBridge bridge = __Hotfix0_IsFaceMode;
            return (bridge != null) ? bridge.__Gen_Delegate_Imp51(this) : this.bFace;
        }

        /// <summary>
        /// Requests the book list from BooksPanel before showing this screen.
        /// </summary>
        public void login() {
            DelegateBridge bridge = __Hotfix0_login;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                BooksPanel.instance.reqBook();
                this.showPanel(true);
            }
        }

        /// <summary>
        /// Only the first failed check is reported: empty old password, empty new password, empty
        /// confirmation, mismatch, too short, then invalid characters. For example, "abc12" typed
        /// twice passes the first four checks and stops at the length rule.
        /// </summary>
        private void modifyPwd() {
            DelegateBridge bridge = __Hotfix0_modifyPwd;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else if (this.inputOldPwd.value.Length == 0) {
                ConfirmPanel.instance.show("请输入旧密码", 1);
            } else if (this.inputNewPwd1.value.Length == 0) {
                ConfirmPanel.instance.show("请输入新密码", 1);
            } else if (this.inputNewPwd2.value.Length == 0) {
                ConfirmPanel.instance.show("请确认新密码", 1);
            } else if (this.inputNewPwd2.value != this.inputNewPwd1.value) {
                ConfirmPanel.instance.show("两次密码输入不一致", 1);
            } else if (this.inputNewPwd1.value.Length < 6) {
                ConfirmPanel.instance.show("密码不能小于6位", 1);
            } else {
                // Allows ASCII letters and digits only, with at least one character. "abc_123" is
                // rejected because of the underscore.
                Regex regex = new Regex("^[A-Za-z0-9]+$");
                if (!regex.IsMatch(this.inputNewPwd1.value)) {
                    ConfirmPanel.instance.show("密码只能由数字和字母组成", 1);
                } else {
                    // Both passwords are lowercased and prefixed with the user ID and a fixed
                    // separator before MD5 hashing. Letter case therefore does not change the
                    // hash, and the server receives digests rather than the typed text.
                    BookMsg.ReqChangePwd message = new BookMsg.ReqChangePwd {
                        userID = (uint) Global.userData.userID,
                        pwd0 = HttpManager.instance.makeMD5(Global.userData.userID + "@jalvoto@" + this.inputOldPwd.value.ToLower()),
                        pwd1 = HttpManager.instance.makeMD5(Global.userData.userID + "@jalvoto@" + this.inputNewPwd1.value.ToLower())
                    };
                    // The reply arrives as message 22100, which Start registers to recChangePwd;
                    // the inputs are cleared there, not here.
                    NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER);
                }
            }
        }

        /// <summary>
        /// Works as a tab switch. Each case shows exactly one of the four windows and gives that
        /// tab's button its selected sprite while resetting the other three. Any state other than 1
        /// to 4 changes nothing.
        /// </summary>
        private void optionUiSet(int state) {
            DelegateBridge bridge = __Hotfix0_optionUiSet;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp8(this, state);
            } else {
                UISprite soundSprite = this.btnSound.GetComponent<UISprite>();
                UISprite fingerSprite = this.btnFingerSet.GetComponent<UISprite>();
                UISprite pwdSprite = this.btnModifyPwd.GetComponent<UISprite>();
                UISprite qrCodeSprite = this.btnQRCode.GetComponent<UISprite>();
                switch (state) {
                    case 1:
                        this.windowSound.SetActive(true);
                        this.windowModifyPwd.SetActive(false);
                        this.windowFingerSet.SetActive(false);
                        this.windowQRCode.SetActive(false);
                        soundSprite.spriteName = "音量设置选中";
                        fingerSprite.spriteName = "指纹修改";
                        pwdSprite.spriteName = "修改密码";
                        qrCodeSprite.spriteName = "亲子码";
                        break;

                    case 2:
                        this.windowSound.SetActive(false);
                        this.windowModifyPwd.SetActive(false);
                        this.windowFingerSet.SetActive(true);
                        this.windowQRCode.SetActive(false);
                        soundSprite.spriteName = "音量设置";
                        fingerSprite.spriteName = "指纹修改选中";
                        pwdSprite.spriteName = "修改密码";
                        qrCodeSprite.spriteName = "亲子码";
                        break;

                    case 3:
                        this.windowSound.SetActive(false);
                        this.windowModifyPwd.SetActive(true);
                        this.windowFingerSet.SetActive(false);
                        this.windowQRCode.SetActive(false);
                        soundSprite.spriteName = "音量设置";
                        fingerSprite.spriteName = "指纹修改";
                        pwdSprite.spriteName = "修改密码选中";
                        qrCodeSprite.spriteName = "亲子码";
                        break;

                    case 4:
                        this.windowQRCode.SetActive(true);
                        this.windowSound.SetActive(false);
                        this.windowModifyPwd.SetActive(false);
                        this.windowFingerSet.SetActive(false);
                        // The QR texture is rebuilt from Global.userData.qrCodeString with a new
                        // encoder every time this tab opens.
                        QRCodeEncodeController controller = new QRCodeEncodeController();
                        this.textureQRCode.mainTexture = controller.ShowCode(Global.userData.qrCodeString);
                        soundSprite.spriteName = "音量设置";
                        fingerSprite.spriteName = "指纹修改";
                        pwdSprite.spriteName = "修改密码";
                        qrCodeSprite.spriteName = "亲子码选中";
                        break;
                }
            }
        }

        /// <summary>
        /// Plays the idle animation, then schedules itself again by name. The loop runs until
        /// showPanel(false) calls CancelInvoke.
        /// </summary>
        private void playIdle() {
            DelegateBridge bridge = __Hotfix0_playIdle;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                ChildMgr.instance.play(ChildMgr.AnimationType.Idle);
                // Random.Range with floats can return any value from 30 to 60, so replays come
                // irregularly.
                base.Invoke("playIdle", UnityEngine.Random.Range(30f, 60f));
            }
        }

        /// <summary>
        /// Starts face registration. It turns off the UI cameras, spawns the QrCode prefab for
        /// capture, and turns the cameras back on when the decoder stops. A captured image is
        /// uploaded over FTP, then a liveness login request is sent.
        /// </summary>
        public void reqLoginByFaceReg() {
            DelegateBridge bridge = __Hotfix0_reqLoginByFaceReg;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                // The background root may exist as a spawned "(Clone)" or as a scene object, so
                // both names are tried. Any missing root is simply skipped.
                GameObject bgCameraObj = GameObject.Find("UI Bg(Clone)/Camera");
                if (bgCameraObj == null) {
                    bgCameraObj = GameObject.Find("UI Bg/Camera");
                }
                if (bgCameraObj != null) {
                    bgCameraObj.GetComponent<Camera>().enabled = false;
                    bgCameraObj.GetComponent<UICamera>().enabled = false;
                }
                GameObject rootCameraObj = GameObject.Find("UI Root/Camera");
                if (rootCameraObj != null) {
                    rootCameraObj.GetComponent<Camera>().enabled = false;
                    rootCameraObj.GetComponent<UICamera>().enabled = false;
                }
                GameObject downloadCameraObj = GameObject.Find("Download/Camera");
                if (downloadCameraObj != null) {
                    downloadCameraObj.GetComponent<Camera>().enabled = false;
                    downloadCameraObj.GetComponent<UICamera>().enabled = false;
                }
                // Resources.Load("QrCode") must be a GameObject prefab with a
                // QRCodeDecodeController in its children; otherwise the cast or the lookup yields
                // null and the next line throws.
                GameObject qrCodeObj = UnityEngine.Object.Instantiate(Resources.Load("QrCode")) as GameObject;
                QRCodeDecodeController decoder = qrCodeObj.GetComponentInChildren<QRCodeDecodeController>();
                // This handler mirrors the disabling steps above. It looks each camera up again by
                // the same names instead of reusing the objects found earlier.
                decoder.onStopwork += delegate (string txt) {
                    GameObject bgCamera = GameObject.Find("UI Bg(Clone)/Camera");
                    if (bgCamera == null) {
                        bgCamera = GameObject.Find("UI Bg/Camera");
                    }
                    if (bgCamera != null) {
                        bgCamera.GetComponent<Camera>().enabled = true;
                        bgCamera.GetComponent<UICamera>().enabled = true;
                    }
                    GameObject rootCamera = GameObject.Find("UI Root/Camera");
                    if (rootCamera != null) {
                        rootCamera.GetComponent<Camera>().enabled = true;
                        rootCamera.GetComponent<UICamera>().enabled = true;
                    }
                    GameObject downloadCamera = GameObject.Find("Download/Camera");
                    if (downloadCamera != null) {
                        downloadCamera.GetComponent<Camera>().enabled = true;
                        downloadCamera.GetComponent<UICamera>().enabled = true;
                    }
                };
                // This callback runs synchronously on whatever thread the decoder uses.
                // GetRequestStream and GetResponse block until the FTP transfer finishes, and no
                // exception is caught, so a failed upload skips the liveness request.
                decoder.SetFace(delegate (byte[] bytes) {
                    DebugManager.instance.addLog("upload begin time:" + Time.realtimeSinceStartup + " len:" + bytes.Length);
                    // Images under 2000 bytes count as a failed capture: a one-button message is
                    // shown and nothing is uploaded.
                    if (bytes.Length < 2000) {
                        ConfirmPanel.instance.show("图像识别失败", 1);
                    } else {
                        // The file is named after the user ID, so each upload overwrites that
                        // user's previous picture under "pic/".
                        Uri requestUri = new Uri(Global.ftpUrl + "pic/" + Global.userData.userID + ".jpg");
                        FtpWebRequest request = WebRequest.Create(requestUri) as FtpWebRequest;
                        request.Method = "STOR";
                        request.Credentials = new NetworkCredential("ftplog", Global.ftpPwd);
                        request.UseBinary = true;
                        request.UsePassive = true;
                        request.KeepAlive = false;
                        request.ContentLength = bytes.Length;
                        // The request stream must be written and closed before GetResponse, which
                        // completes the STOR transfer.
                        using (Stream stream = request.GetRequestStream()) {
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        using (FtpWebResponse response = (FtpWebResponse) request.GetResponse()) {
                            response.Close();
                        }
                        DebugManager.instance.addLog("upload file " + Global.userData.userID + ".jpg time:" + Time.realtimeSinceStartup);
                        // The server is told to check the uploaded picture; its answer is handled
                        // by recLoginByFaceLiveness, registered for message 14000.
                        BookMsg.ReqFaceLivenessLogin message = new BookMsg.ReqFaceLivenessLogin {
                            userID = (uint) Global.userData.userID
                        };
                        NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER);
                    }
                });
            }
        }

        /// <summary>
        /// Handles message 22100, the reply to modifyPwd.
        /// </summary>
        private void recChangePwd(int id, byte[] data) {
            DelegateBridge bridge = __Hotfix0_recChangePwd;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp12(this, id, data);
            } else {
                BookMsg.RecChangePwd rec = new BookMsg.RecChangePwd(data);
                // Here 1 means success; any other value shows the failure message.
                if (rec.result == 1) {
                    ConfirmPanel.instance.show("密码修改成功", 1);
                } else {
                    ConfirmPanel.instance.show("密码修改失败", 1);
                }
                // Whatever the result, the inputs are cleared, the settings window is closed, and
                // the child camera that the password tab disabled is turned back on.
                this.inputOldPwd.value = string.Empty;
                this.inputNewPwd1.value = string.Empty;
                this.inputNewPwd2.value = string.Empty;
                this.windowSetting.SetActive(false);
                ChildMgr.instance.childCamera.enabled = true;
            }
        }

        /// <summary>
        /// Handles message 14000, the reply to the face liveness request.
        /// </summary>
        private void recLoginByFaceLiveness(int id, byte[] data) {
            DelegateBridge bridge = __Hotfix0_recLoginByFaceLiveness;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp12(this, id, data);
            } else {
                DebugManager.instance.addLog("接收到4000人脸入库协议:" + Time.realtimeSinceStartup);
                BookMsg.RecFaceLivenessLogin login = new BookMsg.RecFaceLivenessLogin(data);
                // Unlike recChangePwd, success here is 0. Any other value offers a two-button
                // retry whose confirm action runs the whole face flow again through clkFace.
                if (login.result == 0) {
                    ConfirmPanel.instance.show("识别图像成功", 1);
                } else {
                    ConfirmPanel.instance.show("识别未成功，是否重试？", 2, () => instance.clkFace());
                }
            }
        }

        /// <summary>
        /// A positive newNotice always turns the red point on. The stored count is written only
        /// when it was 0, so an existing nonzero count keeps its value. A zero or negative
        /// newNotice leaves both the badge and the count untouched.
        /// </summary>
        private void recNewNotice(int id, byte[] buff) {
            DelegateBridge bridge = __Hotfix0_recNewNotice;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp12(this, id, buff);
            } else {
                BookMsg.RecNewNotice notice = new BookMsg.RecNewNotice(buff);
                if (notice.newNotice > 0) {
                    // The branches differ only in whether the count is stored, since the red point
                    // is set on either way.
                    if (Global.userData.haveNewNotice > 0) {
                        this.btnNotice.transform.Find("RedPoint").gameObject.SetActive(true);
                    } else {
                        Global.userData.haveNewNotice = notice.newNotice;
                        this.btnNotice.transform.Find("RedPoint").gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rule as recNewNotice for the task badge: a positive newTask shows the
        /// red point, and the stored count is set only if it was 0.
        /// </summary>
        private void recNewTask(int id, byte[] buff) {
            DelegateBridge bridge = __Hotfix0_recNewTask;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp12(this, id, buff);
            } else {
                BookMsg.RecNewTask task = new BookMsg.RecNewTask(buff);
                if (task.newTask > 0) {
                    if (Global.userData.haveNewTask > 0) {
                        this.btnReadTask.transform.Find("RedPoint").gameObject.SetActive(true);
                    } else {
                        Global.userData.haveNewTask = task.newTask;
                        this.btnReadTask.transform.Find("RedPoint").gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles message 0x55f5, the reply to reqTouristLogout.
        /// </summary>
        private void recTouristLogout(int id, byte[] buff) {
            DelegateBridge bridge = __Hotfix0_recTouristLogout;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp12(this, id, buff);
            } else {
                BookMsg.RecTouristLogout logout = new BookMsg.RecTouristLogout(buff);
                // Global.logOut runs for every result. The tips dialog with the returned QR string
                // appears only when the result is 1.
                Global.logOut();
                if (logout.result == 1) {
                    ConfirmPanel.instance.showTips("欢乐的时间总是短暂的！", 2, logout.qrstring, null);
                }
            }
        }

        /// <summary>
        /// Fills the header from Global.userData. The title comes from the star count, so a change
        /// in stars is only reflected after the next refresh.
        /// </summary>
        private void refresh() {
            DelegateBridge bridge = __Hotfix0_refresh;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                Global.setHead(this.spriteHead);
                this.labelName.text = Global.userData.name;
                this.labelStar.text = Global.userData.star.ToString();
                Global.setTitle(this.labelTitle, Global.userData.star);
                Global.setClass(this.labelClass);
            }
        }

        /// <summary>
        /// Sent by countdownRoutine when a tourist's time reaches zero.
        /// </summary>
        private void reqTouristLogout() {
            DelegateBridge bridge = __Hotfix0_reqTouristLogout;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                BookMsg.ReqTouristLogout message = new BookMsg.ReqTouristLogout {
                    userid = (uint) Global.userData.userID
                };
                NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER);
            }
        }

        /// <summary>
        /// Only stores the flag; checkFace must run afterwards for the face button to reflect it.
        /// </summary>
        public void SetIsFace(bool isSet) {
            DelegateBridge bridge = __Hotfix0_SetIsFace;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp10(this, isSet);
            } else {
                this.bFace = isSet;
            }
        }

        /// <summary>
        /// Showing runs a full setup of the screen. Hiding undoes the parts that would otherwise
        /// keep running: the child model, the scene effect, the password window and all pending
        /// Invoke calls.
        /// </summary>
        public void showPanel(bool bShow) {
            DelegateBridge bridge = __Hotfix0_showPanel;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp10(this, bShow);
            } else {
                this.window.SetActive(bShow);
                if (bShow) {
                    // Marks this panel as current before the background, music and child model are
                    // switched to it. Music and the child model are chosen by this GameObject's
                    // name.
                    Global.gameState = GameState.Normal;
                    Global.curPanel = base.gameObject;
                    BgManager.instance.show(BgManager.BgTex.Main);
                    SoundManager.instance.playBgm(base.name);
                    this.refresh();
                    ChildMgr.instance.reset();
                    ChildMgr.instance.show(base.name, null);
                    ChildMgr.instance.play(ChildMgr.AnimationType.Idle);
                    ChildMgr.instance.playPetIdle();
                    this.btnOption.SetActive(true);
                    // Puts the option tween back at its start and hides the drop-down, so it
                    // always opens collapsed with btnOption visible.
                    this.windowOption.ResetToBeginning();
                    this.windowOption.gameObject.SetActive(false);
                    this.effectMainScene = EffectManager.instance.playEffect(EffectManager.EffectType.MainScene);
                    // Unloads unused assets and forces a GC each time the menu appears, which
                    // frees what the panel left behind at the cost of a pause.
                    Resources.UnloadUnusedAssets();
                    GC.Collect();
                    // The badges come only from the stored counts; the rec handlers turn them on
                    // while the screen is up, and nothing here clears the counts.
                    if (Global.userData.haveNewNotice > 0) {
                        this.btnNotice.transform.Find("RedPoint").gameObject.SetActive(true);
                    } else {
                        this.btnNotice.transform.Find("RedPoint").gameObject.SetActive(false);
                    }
                    if (Global.userData.haveNewTask > 0) {
                        this.btnReadTask.transform.Find("RedPoint").gameObject.SetActive(true);
                    } else {
                        this.btnReadTask.transform.Find("RedPoint").gameObject.SetActive(false);
                    }
                    // Starts the idle loop. Because playIdle reschedules itself, each
                    // showPanel(true) without a hide in between adds another chain.
                    base.Invoke("playIdle", UnityEngine.Random.Range(30f, 60f));
                    // Only tourist accounts see the countdown. The label is set for every account
                    // so that it shows the current remaining time, but nothing in this method
                    // starts the coroutine.
                    if (Global.userData.userType == UserData.UserType.Tourist) {
                        this.countDownTime.SetActive(true);
                    } else {
                        this.countDownTime.SetActive(false);
                    }
                    UILabel component = this.countDownTime.transform.Find("Time").GetComponent<UILabel>();
                    component.text = $"{this.totalSeconds / 60:D2}:{this.totalSeconds % 60:D2}";
                } else {
                    // The effect is destroyed here, so effectMainScene refers to a destroyed
                    // object until the next show.
                    ChildMgr.instance.hide();
                    UnityEngine.Object.Destroy(this.effectMainScene);
                    this.windowModifyPwd.SetActive(false);
                    // Cancels every Invoke on this behaviour, not just playIdle.
                    base.CancelInvoke();
                }
            }
        }

        /// <summary>
        /// All listeners are assigned with "=", so they replace any earlier handler on the same
        /// button. The message registrations at the end must exist before the matching replies
        /// arrive.
        /// </summary>
        private void Start() {
            DelegateBridge bridge = __Hotfix0_Start;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                UIEventListener.Get(this.btnEnter).onClick = _ => BooksPanel.instance.open();
                UIEventListener.Get(this.btnBag).onClick = _ => BagPanel.instance.open();
                UIEventListener.Get(this.btnMall).onClick = _ => MallPanel.instance.open();
                // The rank screen is chosen by school: listed special schools get RankPanel1,
                // schoolType 1 gets RankPanelSC, and all others get RankPanel. The list check
                // comes first, so it wins when both apply.
                UIEventListener.Get(this.btnRank).onClick = delegate (GameObject go) {
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID)) {
                        RankPanel1.instance.open(base.gameObject, 0);
                    } else if (Global.userData.schoolType == 1) {
                        RankPanelSC.instance.open(base.gameObject, 0);
                    } else {
                        RankPanel.instance.open(base.gameObject, 0);
                    }
                };
                UIEventListener.Get(this.btnPvp).onClick = _ => PvpMainPanel.instance.reqEnterHall();
                // Schools in chgPanelSchList get a "coming soon" message instead of the read bank;
                // btnReadTask below follows the same rule.
                UIEventListener.Get(this.btnReadBank).onClick = delegate (GameObject go) {
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID)) {
                        ConfirmPanel.instance.show("该功能近期上线，敬请期待", 1);
                    } else {
                        ReadBankPanel.instance.open();
                    }
                };
                UIEventListener.Get(this.btnNotice).onClick = delegate (GameObject go) {
                    NoticePanel.instance.open();
                };
                UIEventListener.Get(this.btnExamine).onClick = _ => ExamPanel.instance.reqExam();
                UIEventListener.Get(this.btnReadTask).onClick = delegate (GameObject go) {
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID)) {
                        ConfirmPanel.instance.show("该功能近期上线，敬请期待", 1);
                    } else {
                        ReadTaskPanel.instance.open();
                    }
                };
                UIEventListener.Get(this.btnLogout).onClick = delegate (GameObject go) {
                    ConfirmPanel.instance.show("确定退出？", 2, delegate {
                        LoginPanel.instance.reqLogout(null);
                    });
                };
                // A lastBookID of 0 means there is no answer history. A nonzero ID with no local
                // book data means the local library lacks that book, so the user is told to update
                // it; otherwise the chapter panel opens at the start.
                UIEventListener.Get(this.btnLastAnswer).onClick = delegate (GameObject go) {
                    if (Global.gameData.lastBookID == 0) {
                        ConfirmPanel.instance.show("小朋友，你还没有过答题记录哦", 1);
                    } else {
                        BookData bookData = DataManager.instance.getBookData(Global.gameData.lastBookID);
                        if (bookData == null) {
                            ConfirmPanel.instance.show("不存在的图书，请更新书库", 1);
                        } else {
                            ChapterPanel.instance.open(bookData.bookID, 0, 0);
                        }
                    }
                };
                UIEventListener.Get(this.btnFace).onClick = delegate (GameObject go) {
                    this.clkFace();
                };
                // Enables the input's Chinese-input character handling on all three password
                // fields.
                this.inputOldPwd.SetOpenChinessInputCharDeal(true);
                this.inputNewPwd1.SetOpenChinessInputCharDeal(true);
                this.inputNewPwd2.SetOpenChinessInputCharDeal(true);
                // Each tab opener disables the child camera, and the matching close buttons enable
                // it again.
                UIEventListener.Get(this.btnModifyPwd).onClick = delegate (GameObject go) {
                    this.optionUiSet(3);
                    ChildMgr.instance.childCamera.enabled = false;
                };
                UIEventListener.Get(this.btnSavePwd).onClick = delegate (GameObject go) {
                    this.modifyPwd();
                };
                // Clears the fields and closes the whole settings window, which hides the password
                // tab along with it.
                UIEventListener.Get(this.btnCancelPwd).onClick = delegate (GameObject go) {
                    this.inputOldPwd.value = string.Empty;
                    this.inputNewPwd1.value = string.Empty;
                    this.inputNewPwd2.value = string.Empty;
                    this.windowSetting.SetActive(false);
                    ChildMgr.instance.childCamera.enabled = true;
                };
                // The sliders are loaded from SoundManager before the tab opens, so they show the
                // saved volumes rather than any earlier unsaved drags.
                UIEventListener.Get(this.btnSound).onClick = delegate (GameObject go) {
                    this.sliderSound.value = SoundManager.instance.volumeSound;
                    this.sliderSoundEffect.value = SoundManager.instance.volumeSE;
                    this.optionUiSet(1);
                    ChildMgr.instance.childCamera.enabled = false;
                };
                // Saving applies both slider values at once. Cancel below just closes the window,
                // and the sliders are reloaded on the next open.
                UIEventListener.Get(this.btnSaveSound).onClick = delegate (GameObject go) {
                    SoundManager.instance.setSound(this.sliderSound.value, this.sliderSoundEffect.value);
                    this.windowSetting.SetActive(false);
                    this.windowSound.SetActive(false);
                    ChildMgr.instance.childCamera.enabled = true;
                };
                UIEventListener.Get(this.btnQRCodeSave).onClick = delegate (GameObject go) {
                    this.windowSetting.SetActive(false);
                    this.windowQRCode.SetActive(false);
                    ChildMgr.instance.childCamera.enabled = true;
                };
                UIEventListener.Get(this.btnCancelSound).onClick = delegate (GameObject go) {
                    this.windowSetting.SetActive(false);
                    this.windowSound.SetActive(false);
                    ChildMgr.instance.childCamera.enabled = true;
                };
                // Resets the fingerprint label each time the tab opens; btnSaveFinger gets no
                // handler in this class.
                UIEventListener.Get(this.btnFingerSet).onClick = delegate (GameObject go) {
                    this.optionUiSet(2);
                    this.FingerLabel.text = "准备录入指纹...";
                    ChildMgr.instance.childCamera.enabled = false;
                };
                UIEventListener.Get(this.btnQRCode).onClick = delegate (GameObject go) {
                    this.optionUiSet(4);
                    ChildMgr.instance.childCamera.enabled = false;
                };
                UIEventListener.Get(this.btnCancelFinger).onClick = delegate (GameObject go) {
                    this.windowSetting.SetActive(false);
                    this.windowFingerSet.SetActive(false);
                    ChildMgr.instance.childCamera.enabled = true;
                };
                UIEventListener.Get(this.btnAccount).onClick = delegate (GameObject go) {
                    AccountPanel.instance.showPanel(true);
                };
                // OnFinished fires at both ends of the tween. A tweenFactor near 0 means the
                // reverse play ended, so only then is the drop-down hidden and btnOption shown
                // again.
                this.windowOption.SetOnFinished(delegate {
                    if (this.windowOption.tweenFactor < 0.1f) {
                        this.btnOption.SetActive(true);
                        this.windowOption.gameObject.SetActive(false);
                    }
                });
                // btnOption is hidden while the drop-down is open; btnUp plays it in reverse and
                // the finish handler above restores the button.
                UIEventListener.Get(this.btnOption).onClick = delegate (GameObject go) {
                    this.btnOption.SetActive(false);
                    this.windowOption.gameObject.SetActive(true);
                    this.windowOption.PlayForward();
                };
                UIEventListener.Get(this.btnUp).onClick = delegate (GameObject go) {
                    this.windowOption.PlayReverse();
                };
                // Opening settings always lands on the sound tab.
                UIEventListener.Get(this.btnSetting).onClick = delegate (GameObject go) {
                    this.windowSetting.SetActive(true);
                    this.sliderSound.value = SoundManager.instance.volumeSound;
                    this.sliderSoundEffect.value = SoundManager.instance.volumeSE;
                    this.optionUiSet(1);
                    this.btnQRCode.SetActive(true);
                    DebugManager.instance.addLog("Global.schoolID: " + Global.schoolID);
                    // Visibility is decided in two steps. The fingerprint tab follows
                    // isPrivateDevice first, then special-list schools and schoolType 1 lose both
                    // the fingerprint and QR tabs whatever that result was.
                    if (!Global.isPrivateDevice()) {
                        this.btnFingerSet.SetActive(true);
                    } else {
                        this.btnFingerSet.SetActive(false);
                    }
                    // This check runs last, so it overrides the lines above.
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID) || (Global.userData.schoolType == 1)) {
                        this.btnFingerSet.SetActive(false);
                        this.btnQRCode.SetActive(false);
                    }
                };
                UIEventListener.Get(this.btnSchoolPK).onClick = delegate (GameObject go) {
                    this.showPanel(false);
                    SchoolPKHallPanel.instance.showPanel(true);
                };
                // Handlers for the password reply, face liveness result, new-notice badge and
                // new-task badge.
                MessageManager.register(22100, this.recChangePwd);
                MessageManager.register(14000, this.recLoginByFaceLiveness);
                MessageManager.register(22155, this.recNewNotice);
                MessageManager.register(22304, this.recNewTask);
                DebugManager.instance.addLog("Global.schoolID: " + Global.schoolID);
                // Sets the starting fingerprint tab visibility; the settings button repeats this
                // check each time it opens the window.
                if (!Global.isPrivateDevice()) {
                    this.btnFingerSet.SetActive(true);
                } else {
                    this.btnFingerSet.SetActive(false);
                }
                // Runs after the buttons are wired and before the tourist logout handler is
                // registered.
                Global.setSpecialSchool();
                // Registers the handler for the reply that reqTouristLogout triggers.
                MessageManager.register(0x55f5, new MessageHandle(this.recTouristLogout));
            }
        }

        /// <summary>
        /// Shows the face button when bFace is set. Special-list schools and schoolType 1 always
        /// have it hidden, because that check runs last.
        /// </summary>
        private void checkFace() {
            DelegateBridge bridge = __Hotfix0_checkFace;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                if (this.bFace) {
                    this.btnFace.SetActive(true);
                } else {
                    this.btnFace.SetActive(false);
                }
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID) || (Global.userData.schoolType == 1)) {
                    this.btnFace.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The face button and the retry dialog in recLoginByFaceLiveness both enter the face flow
        /// here, so a retry starts over with a fresh capture prefab.
        /// </summary>
        public void clkFace() {
            DelegateBridge bridge = __Hotfix0_clkFace;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp3(this);
            } else {
                this.reqLoginByFaceReg();
            }
        }
    }
}
