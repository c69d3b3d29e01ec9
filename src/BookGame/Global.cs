/*
 * Game-wide state and settings: the session data (user, game, room, match), the device's school
 * identity, the server addresses (the stand-in servers on 127.0.0.1 by default) and the small UI
 * and text helpers the panels share (head, class and title labels, Chinese numbers, times, grid
 * filling), plus logging out back to the login screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// Holds the static state every panel reads. logOut resets only roomData, matchData and the
    /// panels it calls, so userData and gameData keep their contents here.
    /// </summary>
    public static class Global
    {
        // 会话数据
        public static UserData userData = new UserData();
        public static GameData gameData = new GameData();
        public static RoomData roomData = new RoomData();
        public static MatchData matchData = new MatchData();
        /// <summary>
        /// Starts at Init; logOut sets it to Logout before anything else is torn down.
        /// </summary>
        public static GameState gameState = GameState.Init;
        /// <summary>
        /// The panel that hidePanels closes; panels set it to their own object when shown, as
        /// MallPanel.showPanel does.
        /// </summary>
        public static GameObject curPanel;

        // 登录时存入的是服务器时间减去启动以来的秒数, 读出时加回, 即当前的服务器时间
        private static DateTime serverStartTime;
        public static DateTime serverTime
        {
            // Example: the server reports 10:00:00 when realtimeSinceStartup is 100, so the caller
            // stores 09:58:20; a read at 130 s gives 10:00:30. The setter does no subtraction, so
            // the caller must pass the reduced value.
            get { return serverStartTime.AddSeconds(Time.realtimeSinceStartup); }
            set { serverStartTime = value; }
        }

        // 终端所属学校
        public static int schoolID;
        /// <summary>
        /// getGrade tests userData.schoolType, not this device field.
        /// </summary>
        public static int schoolType;
        public static string mac = string.Empty;
        /// <summary>
        /// setSpecialSchool does nothing while this is 0.
        /// </summary>
        public static int specialflag;

        // 服务器设置
        public static string tcpServer = "127.0.0.1:7001";
        /// <summary>
        /// These URL prefixes end with '/', so paths are appended directly.
        /// </summary>
        public static string fileUrl = "http://127.0.0.1:7080/";
        public static string bookUrl = "http://127.0.0.1:7080/book/";
        public static string xluaUrl = "http://127.0.0.1:7080/xlua/";
        public static string ftpUrl = "ftp://127.0.0.1:7021/";
        public static string ftpPwd = "ftplog";
        public static int verCode = 1;
        /// <summary>
        /// assetRootPath is built once from bookUrl when the class initialises, so a later change
        /// to bookUrl does not reach it.
        /// </summary>
        public static GameSettings gameSettings = new GameSettings() { assetRootPath = bookUrl + "AssetBundle/PC/" };

        // 特殊学校
        public static List<int> chgPanelSchList = new List<int>();
        public static Dictionary<int, string> chgNameSchList = new Dictionary<int, string>();
        /// <summary>
        /// Indexed by gradeNo - 3 in getGrade: grade 3 is the first entry, grade 6 the last.
        /// </summary>
        public static string[] specialGrade = { "小班", "中班", "大班", "学前班" };

        static readonly string[] numbers = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        public static void setHead(UISprite sprite)
        {
            setHead(sprite, (uint)userData.cloth, (byte)userData.sex);
        }

        // 头像随服装: 服装道具的图标
        public static void setHead(UISprite sprite, uint clothID, byte sex)
        {
            // Cloth 0 means nothing is worn: sex 1 then uses item 1, any other sex stays on item
            // 0.
            int cloth = (int)clothID;
            if (cloth == 0 && sex == 1)
            {
                cloth = 1;
            }
            ItemData item = DataManager.instance.getItemData(cloth);
            // Only type 1 (clothing) items give a head. Example: a worn item of type 2 falls back
            // to item 1 for sex 1, otherwise item 0.
            if (item == null || item.type != 1)
            {
                item = DataManager.instance.getItemData(sex == 1 ? 1 : 0);
            }
            sprite.spriteName = item.icon;
        }

        public static void setClass(UILabel label)
        {
            label.text = getClass(userData.gradeNo, userData.classNo);
        }

        public static void setClass(UILabel label, int gradeNo, int classNo)
        {
            label.text = getClass(gradeNo, classNo);
        }

        // 称号: 星数达到的最高称号
        public static void setTitle(UILabel label, int star)
        {
            string title = string.Empty;
            // titleData is sorted by star ascending, and the loop never breaks, so the last title
            // reached wins. Example: titles at 0, 10 and 30 stars with star 15 give the 10-star
            // title; below every threshold the label is empty.
            foreach (TitleData data in DataManager.instance.titleData)
            {
                if (star >= data.star)
                {
                    title = data.name;
                }
            }
            label.text = title;
        }

        public static string getClass(int gradeNo, int classNo)
        {
            // Example: grade 2, class 3 gives "二年级3班"; the class number stays in Arabic digits.
            return getGrade(gradeNo) + classNo + "班";
        }

        public static string getGrade(int gradeNo)
        {
            // Example: in a schoolType 1 school, grade 4 maps to "中班". Grades outside 3-6 still
            // use the normal "N年级" form.
            if (userData.schoolType == 1 && gradeNo >= 3 && gradeNo - 3 < specialGrade.Length)
            {
                return specialGrade[gradeNo - 3];
            }
            return getNumber(gradeNo) + "年级";
        }

        // 中文数字, 100以上用阿拉伯数字
        public static string getNumber(int n)
        {
            if (n < 0 || n >= 100)
            {
                return n.ToString();
            }
            if (n < 10)
            {
                return numbers[n];
            }
            // From 10 to 19 the leading "一" is dropped: 15 gives "十五", 20 gives "二十", 47 gives
            // "四十七".
            string str = (n < 20 ? string.Empty : numbers[n / 10]) + "十";
            return n % 10 == 0 ? str : str + numbers[n % 10];
        }

        // mm:ss
        public static string formatTime(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            // Minutes are not capped at 59: 3725 seconds gives "62:05".
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        // x小时x分钟x秒
        public static string getTimeStr(int seconds)
        {
            // Example: 3725 gives "1小时2分钟5秒". 3600 gives just "1小时", because seconds are only
            // added when non-zero or nothing else was written. 0 gives "0秒".
            string str = string.Empty;
            if (seconds >= 3600)
            {
                str += seconds / 3600 + "小时";
            }
            if (seconds % 3600 >= 60)
            {
                str += seconds % 3600 / 60 + "分钟";
            }
            if (seconds % 60 > 0 || str.Length == 0)
            {
                // The Max turns a negative remainder into 0, so -5 gives "0秒".
                str += Math.Max(seconds % 60, 0) + "秒";
            }
            return str;
        }

        // 让grid正好有count个显示的子节点(不够时用prefab添加, 多余的隐藏), 按顺序返回
        public static List<Transform> dynAddChild(UIGrid grid, int count, GameObject prefab)
        {
            List<Transform> list = new List<Transform>();
            Transform parent = grid.transform;
            // Every existing child is reused in sibling order, whether active or not; new ones are
            // added only for the shortfall.
            for (int i = 0; i < parent.childCount; i++)
            {
                list.Add(parent.GetChild(i));
            }
            while (list.Count < count)
            {
                list.Add(NGUITools.AddChild(grid.gameObject, prefab).transform);
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Extra children are hidden, not destroyed, so a later larger count reuses them.
                // count must not be negative, because GetRange throws.
                list[i].gameObject.SetActive(i < count);
            }
            return list.GetRange(0, count);
        }

        // 书的本地目录, 以/结尾
        public static string getBookPath(int bookID)
        {
            // The trailing '/' lets callers append file names directly, such as cover.jpg in
            // DataManager.checkBookData.
            return Application.persistentDataPath + "/book/" + bookID + "/";
        }

        // 个人设备: 没有设置学校的终端
        public static bool isPrivateDevice()
        {
            return !isSchoolDevice();
        }

        // 学校终端: 设置了学校的终端
        public static bool isSchoolDevice()
        {
            // Any schoolID of 0 or below counts as a private device.
            return schoolID > 0;
        }

        // 1-3年级
        public static bool isLowerGrade()
        {
            return userData.gradeNo <= 3;
        }

        // 回到登录界面, 清空各界面保存的数据
        public static void logOut()
        {
            gameState = GameState.Logout;
            // The current panel is closed first, then each panel's cached data is cleared, then
            // the connection is dropped, and last the login screen is shown.
            hidePanels();

            roomData.clear();
            matchData.clear();
            // Each panel is null-checked because its instance exists only after its Awake has run.
            if (BooksPanel.instance != null) BooksPanel.instance.clear();
            if (BagPanel.instance != null) BagPanel.instance.clear();
            if (RankPanel.instance != null) RankPanel.instance.clear();
            if (RankPanel1.instance != null) RankPanel1.instance.clear();
            if (SchoolPKMatchPanel.instance != null) SchoolPKMatchPanel.instance.clear();
            if (AntiAddiction.instance != null) AntiAddiction.instance.clear();

            GameManager.instance.disconnectServer();
            LoginPanel.instance.logout();
        }

        public static void hidePanels()
        {
            if (curPanel != null)
            {
                // SendMessage calls showPanel(false) on every component of that object that has
                // one. Clearing curPanel makes a second call do nothing.
                curPanel.SendMessage("showPanel", false);
                curPanel = null;
            }
        }

        // 调试模式显示最后收到的消息
        public static void setRelease(bool release)
        {
            DebugManager.instance.isShowNetWork = !release;
        }

        // 登录的用户所在的特殊学校使用特殊界面
        public static void setSpecialSchool()
        {
            // Adds the user's school only once, and only when specialflag is set and the school ID
            // is positive.
            if (specialflag != 0 && userData.schoolID > 0 && !chgPanelSchList.Contains(userData.schoolID))
            {
                chgPanelSchList.Add(userData.schoolID);
            }
        }
    }
}
