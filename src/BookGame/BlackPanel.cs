/*
 * Watches idle time and continuous play time every frame and, when a limit passes, asks the game
 * server whether to stop. The reply then logs out, shows the black rest screen, or only restarts
 * the timers. Any touch or key press updates lastTouchTime, while Global.userData.loginTime marks
 * when the current play stretch began. stopType records which limit fired so recCheckQuit knows
 * what to do. hasReq stops further checks until that reply has been handled.
 */
using UnityEngine;

namespace BookGame
{
    public class BlackPanel : MonoBehaviour
    {
        public static BlackPanel instance;
        private GameObject window;

        /// <summary>
        /// 黑屏时间
        /// </summary>
        public int blackTime;
        /// <summary>
        /// 强制退出时间
        /// 默认60秒
        /// </summary>
        public int schReLogTime = 60;
        /// <summary>
        /// Idle limit in seconds for devices that are not school devices; reLogin replaces it with
        /// the game data value, and 0 turns the check off.
        /// </summary>
        public int perReLogTime = 120;
        /// <summary>
        /// 游戏时间
        /// 默认40分钟
        /// </summary>
        public int playTime = 2400;
        /// <summary>
        /// 休息时间
        /// 默认10分钟
        /// </summary>
        public int restTime = 600;
        /// <summary>
        /// 上次触摸屏幕的时间
        /// </summary>
        public float lastTouchTime;
        /// <summary>
        /// 暂停类型
        /// 1-学校设备不操作 2-个人设备不操作 3-休息一下
        /// </summary>
        public int stopType;
        /// <summary>
        /// 正在黑屏
        /// </summary>
        [HideInInspector]
        public bool blacking = false;
        /// <summary>
        /// 已经获取时间
        /// </summary>
        public bool isGetTime;
        /// <summary>
        /// Set when a check request is sent and cleared in recCheckQuit, so only one request is
        /// pending at a time.
        /// </summary>
        private bool hasReq;

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
            // Clicking anywhere on the black window hides it.
            UIEventListener.Get(window).onClick = (GameObject go) =>
            {
                showPanel(false);
            };

            // Values saved in PlayerPrefs override the inspector defaults; "quitTime" is read
            // again in reLogin so it also wins over the game data value.
            if (PlayerPrefs.HasKey("black"))
            {
                blackTime = PlayerPrefs.GetInt("black");
            }
            if (PlayerPrefs.HasKey("quitTime"))
            {
                schReLogTime = PlayerPrefs.GetInt("quitTime");
            }
        }

        private void Start()
        {
            // The reply handler for reqCheckQuit is registered once in Start.
            MessageManager.register((int)MESSAGE_ID.RECCHECKQUIT, recCheckQuit);
        }

        public void showPanel(bool bShow)
        {
            // Showing the window restarts the idle timer and stops all sound, so the black screen
            // does not itself count as idle time.
            window.SetActive(bShow);
            //黑屏期间不播放背景音乐
            if (bShow)
            {
                //黑屏时强制清空
                lastTouchTime = Time.realtimeSinceStartup;

                SoundManager.instance.stop();
            }
            else
            {
                //若是被动退出或者进入答题关卡 则需要重置时间
                switch (stopType)
                {
                    // Leaving a school-device idle stop restarts the idle timer; leaving a rest
                    // stop (case 3) restarts the play timer, so a full playTime passes before the
                    // next rest.
                    case 1:
                        lastTouchTime = Time.realtimeSinceStartup;
                        break;
                    case 3:
                        Global.userData.loginTime = Time.realtimeSinceStartup;
                        break;
                }

                SoundManager.instance.playBgm("");
            }
        }

        private void Update()
        {
            //屏幕被触摸,记录触摸时间
            if (Input.touchCount > 0 || Input.anyKey)
            {
                // realtimeSinceStartup is used so that time scaling does not affect the limits.
                lastTouchTime = Time.realtimeSinceStartup;
            }

            // No limits are checked while logging in or out.
            if (Global.gameState == GameState.Logout || Global.gameState == GameState.Login)
            {
                return;
            }

            // reLogin runs first, so if both limits pass in the same frame the idle check sets
            // hasReq and takeRest returns.
            reLogin();

            takeRest();
        }

        /// <summary>
        /// 被动退出登录
        /// </summary>
        private void reLogin()
        {
            if (hasReq)
            {
                return;
            }

            // The limits are copied from game data only once, with the saved "quitTime" applied
            // over the school limit.
            if (!isGetTime)
            {
                schReLogTime = Global.gameData.noPlayTime1;
                perReLogTime = Global.gameData.noPlayTime2;
                if (PlayerPrefs.HasKey("quitTime"))
                {
                    schReLogTime = PlayerPrefs.GetInt("quitTime");
                }
                isGetTime = true;
            }

            if(Global.isSchoolDevice())
            {
                //0:表示关闭 
                if (schReLogTime == 0)
                {
                    return;
                }
                //超过强制退出时间
                if (Time.realtimeSinceStartup - lastTouchTime > schReLogTime)
                {
                    stopType = 1;
                    reqCheckQuit();
                    // hasReq is set after sending, so later frames skip both checks until the
                    // reply arrives.
                    hasReq = true;
                }
            }
            else
            {
                //0:表示关闭 
                if (perReLogTime == 0)
                {
                    return;
                }
                //超过强制退出时间
                if (Time.realtimeSinceStartup - lastTouchTime > perReLogTime)
                {
                    stopType = 2;
                    reqCheckQuit();
                    hasReq = true;
                }
            }
        }

        /// <summary>
        /// 游戏时间过长,休息一下
        /// </summary>
        private void takeRest()
        {
            if (hasReq)
            {
                return;
            }

            // Unlike the idle limits, the play and rest times are read from game data every frame.
            playTime = Global.gameData.playTime;
            restTime = Global.gameData.restTime;

            if (playTime == 0)
            {
                return;
            }

            // For example, with playTime 2400 and loginTime 300, a rest check is requested once
            // real time passes 2700 s.
            if (Time.realtimeSinceStartup - Global.userData.loginTime > playTime)
            {
                stopType = 3;
                reqCheckQuit();
                hasReq = true;
            }
        }

        /// <summary>
        /// 请求检查退出
        /// </summary>
        public void reqCheckQuit()
        {
            BookMsg.ReqCheckQuit req = new BookMsg.ReqCheckQuit();
            req.userId = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recCheckQuit(int id, byte[] data)
        {
            BookMsg.RecCheckQuit rec = new BookMsg.RecCheckQuit(data);

            // A server result of -1 is treated as "do not stop", just as being in an answer or PK
            // state is.
            bool result = rec.result == -1;
            bool stop;

            if (Global.gameState == GameState.Answer || Global.gameState == GameState.PK)
            {
                stop = true;
            }
            else
            {
                stop = false;
            }

            // When the stop is refused, only the timer that fired is restarted, so the same check
            // comes back after another full period.
            if (stop || result)
            {
                //若是被动退出或者进入答题关卡 则需要重置时间
                switch (stopType)
                {
                    case 1:
                    case 2:
                        lastTouchTime = Time.realtimeSinceStartup;
                        break;
                    case 3:
                        Global.userData.loginTime = Time.realtimeSinceStartup;
                        break;
                }
            }
            else
            {
                //1.学校设备属性退出 2.个人退出 3.休息一下 4.被踢出
                switch (stopType)
                {
                    case 1:
                        // A school-device idle stop logs out, shows the black window, and shows a
                        // five-argument confirm message about the automatic logout.
                        LoginPanel.instance.reqLogout();
                        showPanel(true);

                        ConfirmPanel.instance.show("由于您长时间未操作，系统已自动退出。", 1, null, null, false, 5);
                        DebugManager.instance.addLog("学校设备长时间不操作退出");

                        lastTouchTime = Time.realtimeSinceStartup;
                        break;
                    case 2:
                        // A personal-device idle stop logs out without showing the black window
                        // and logs the interval used.
                        LoginPanel.instance.reqLogout();

                        ConfirmPanel.instance.show("由于您长时间未操作，系统已自动退出。", 1, null, null, false, 5);
                        DebugManager.instance.addLog("个人设备长时间不操作退出,间隔时间：" + perReLogTime);

                        lastTouchTime = Time.realtimeSinceStartup;
                        break;
                    case 3:
                        // A rest stop only shows the black window and restarts the play timer; the
                        // user is not logged out.
                        showPanel(true);

                        DebugManager.instance.addLog("休息一下");

                        Global.userData.loginTime = Time.realtimeSinceStartup;
                        break;
                    case 4:
                        // stopType 4 logs out with no window or message.
                        LoginPanel.instance.reqLogout();
                        break;
                }
            }
            // Cleared in every case so the checks run again from the next frame.
            hasReq = false;
        }
    }
}
