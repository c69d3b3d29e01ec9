/*
 * Data classes that hold session state: the logged-in user, the current quiz and its result, the
 * PK room and the school contest match. Panels reach the user and game data through
 * Global.userData and Global.gameData, and fill them from server replies. Each class keeps lists,
 * dictionaries and small lookups, and RoomData, MatchData and GameResult have clear or reset
 * methods that empty state between rounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

namespace BookGame {
    // 用户数据
    public class UserData {
        public enum UserType {
            Student,
            Teacher,
            Tourist,
        }

        public int userID;
        public string account;
        public string name;
        public int schoolID;
        public string schoolName;
        public int gradeID;
        /// <summary>
        /// gradeNo and classNo start at 1, not 0, as does sex below.
        /// </summary>
        public int gradeNo = 1;
        public int classID;
        public int classNo = 1;
        public int gold;
        public int star;
        public int sex = 1;
        public int pet;
        public int cloth;
        public int checkinDay;
        public int checkinCount;
        public bool fingerFlag;
        public int pvpScore;
        public int brainPoint;
        public List<UInt32> passBooks;
        public UserType userType;
        public int haveNewNotice;
        public int haveNewTask;
        public float loginTime;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string qrCodeString = string.Empty;

        public int schoolType;

        public List<ItemData> bag = new List<ItemData>();
        public List<BookMsg.PlayerInfo> friends = new List<BookMsg.PlayerInfo>();

        public bool canQuit = true; 

        /// <summary>
        /// Unknown item ids are ignored. With reset the count is set; otherwise it is added, so
        /// count 2 plus 3 gives 5, and reset with 3 gives 3. Contains keeps one bag entry per
        /// ItemData object, so the count lives on that object.
        /// </summary>
        public void addItem(int itemID, int count = 1, bool reset = false) {
            ItemData item = DataManager.instance.getItemData(itemID);
            if (item == null) return;

            if (!bag.Contains(item)) {
                bag.Add(item);
            }

            if (reset) {
                item.count = count;
            } else {
                item.count += count;
            }
        }

        /// <summary>
        /// Linear scan of friends by userID. An empty list returns false.
        /// </summary>
        public bool isFriend(uint playerID) {
            foreach(var player in friends) {
                if(player.userID == playerID) {
                    return true;
                }
            }
            return false;
        }
    }

    // 游戏数据
    public class GameData {
        public int gameType;
        public int gameID;
        public BookData book;
        public ChapterData chapter;
        public int answerTimeLower;
        public int answerTimeUpper;
        public int examTime;
        public int answerCount;
        public int selectionTime;
        /// <summary>
        /// Defaults to 3.
        /// </summary>
        public float schoolPKTime = 3;
        /// <summary>
        /// Created once and cleared with reset between attempts rather than replaced.
        /// </summary>
        public GameResult result = new GameResult();

        public int lastBookID;
        public int lastChapterID;

        public int antiAddiction;
        public int playTime; // 累计游戏时间
        public int restTime;
        public int noPlayTime1;
        public int noPlayTime2;
    }

    // 游戏结果
    public class GameResult {
        public bool win;
        public int rightRemember;
        public int rightUnderstand;
        /// <summary>
        /// ResultPanel takes answerTime minus leftTime as the time used and leftTime over
        /// answerTime as the share left.
        /// </summary>
        public float answerTime;
        public float leftTime;
        public int gold;
        public int star;
        public int[] items = new int[3];
        public int tryNum;
        public int state; //指定章节的状态

        public void reset() {
            // The chained assignment sets each listed field to 0. win, answerTime and leftTime
            // keep their values.
            state = tryNum = items[2] = items[1] = items[0] = rightUnderstand = rightRemember = star = gold = 0;
        }
    }

    // 房间数据
    public class RoomData {
        public enum GameType {
            PVP,
            SchoolPK,
            /// <summary>
            /// DoublePK has the same value as PVP, so comparisons cannot tell them apart, and a
            /// switch cannot have a case for both.
            /// </summary>
            DoublePK = PVP, // 面对面PK房间
        }

        public enum RoomState {
            None,
            Waiting,
            Matching,
        }

        public uint roomID;
        public List<uint> books = new List<uint>();
        public GameType gameType;
        public uint roomOwner;
        public uint participant;
        public List<uint> watcher = new List<uint>();
        public Dictionary<uint, BookMsg.RoomMemberInfo> member = new Dictionary<uint, BookMsg.RoomMemberInfo>();
        public BookMsg.RoomMemberType memberType;
        public RoomState state = RoomState.None;
        public Action onError;

        /// <summary>
        /// The int userID and uint roomOwner are both widened to long before the comparison.
        /// </summary>
        public bool isRoomOwner() {
            return Global.userData.userID == roomOwner;
        }
        public bool isWatcher() {
            return memberType == BookMsg.RoomMemberType.Watcher;
        }

        public void clear() {
            // Clears ids and the watcher and member collections. books, gameType, memberType,
            // state and onError keep their values.
            participant = roomOwner = roomID = 0;
            watcher.Clear();
            member.Clear();
        }
    }

    public class MatchData {
        public enum MatchSignup {
            CannotSignup,
            CanSignup,
            HasSignup,
        }

        public enum MatchType {
            None,
            Class,
            Grade,
        }

        public enum MatchStage {//stage 0选拔赛 2决赛 4半决赛 8八强赛  16十六强 32三十二强赛
            Selection = 0,
            Final32 = 32,
            Final16 = 16,
            Final8 = 8,
            Final4 = 4,
            Final = 2,
        }

        public static class MatchState {// 与SchoolPKMatchInfo.state(byte)比较: 0未开始 1等待开始 2进行中 3本阶段结束 4已结束
            public const byte NotStart = 0, Waiting = 1, Ready = 2, Finished = 3, End = 4;
        }

        public const byte Match_Type_Personal = 1, Match_Type_School = 2; // 班级赛(个人) 年级赛(班级对抗)
        /// <summary>
        /// These byte values match MatchStage, plus Stage_3_4 = 3, which has no enum member.
        /// </summary>
        public const byte Stage_Preliminary = 0, Stage_Final = 2, Stage_3_4 = 3, Stage_Semifinal = 4, Stage_1_4 = 8, Stage_1_8 = 16, Stage_1_16 = 32;

        public uint matchId;
        public MatchType matchType;
        /// <summary>
        /// Keyed by match id, as getMatch reads it. dicMatchPlayer is keyed by match id and then
        /// user id.
        /// </summary>
        public Dictionary<uint, BookMsg.SchoolPKMatchInfo> dicMatch = new Dictionary<uint, BookMsg.SchoolPKMatchInfo>();
        public Dictionary<uint, Dictionary<uint, BookMsg.SchoolPKPlayerInfo>> dicMatchPlayer
            = new Dictionary<uint, Dictionary<uint, BookMsg.SchoolPKPlayerInfo>>();

        public Action<BookMsg.OnSchoolPKMatchState> onMatchState;
        public Action<BookMsg.OnSchoolPKMatchPass> onMatchPass;

        /// <summary>
        /// A mId of 0 means the current matchId. A missing match returns null instead of throwing.
        /// </summary>
        public BookMsg.SchoolPKMatchInfo getMatch(uint mId = 0) {
            if (mId == 0) {
                mId = matchId;
            }
            if (!dicMatch.ContainsKey(mId)) {
                return null;
            }
            return dicMatch[mId];
        }

        /// <summary>
        /// Returns null if either the match or the player is missing.
        /// </summary>
        public BookMsg.SchoolPKPlayerInfo getPlayer(uint matchId, uint uId) {
            if (!dicMatchPlayer.ContainsKey(matchId)) {
                return null;
            }
            if (!dicMatchPlayer[matchId].ContainsKey(uId)) {
                return null;
            }
            return dicMatchPlayer[matchId][uId];
        }

        /// <summary>
        /// True once the match has an inner dictionary, even an empty one.
        /// </summary>
        public bool hasPlayers(uint matchId) {
            if (!dicMatchPlayer.ContainsKey(matchId)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any stage not listed here, including Stage_3_4, falls through to the invalid-stage text
        /// plus the number, so 3 gives "无效赛程3".
        /// </summary>
        public static string getStageText(byte stage) {//stage 0选拔赛 2决赛 4半决赛 8八强赛  16十六强 32三十二强赛
            switch (stage) {
                case Stage_Preliminary:
                    return "选拔赛";
                case Stage_1_16:
                    return "32强";
                case Stage_1_8:
                    return "16强";
                case Stage_1_4:
                    return "8强";
                case Stage_Semifinal:
                    return "半决赛";
                case Stage_Final:
                    return "决赛";
            }
            return "无效赛程" + stage;
        }

        public void clear() {
            matchId = 0;
            matchType = MatchType.None;
            dicMatch.Clear();
            // The onMatchState and onMatchPass callbacks are left in place.
            dicMatchPlayer.Clear();
        }
    }
}
