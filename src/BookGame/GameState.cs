/*
 * Game-wide enums for client state, question kinds and room roles, plus the callback that reports
 * an answer.
 */
namespace BookGame
{
    public delegate void AnswerDelegate(bool right, string answer);

    public enum GameState
    {
        Init,
        Logout,       //退出登录
        Login,
        Normal,       //正常状态
        Answer,       //答题状态
        PK,           //PK状态
        Interscholastic //校际赛
    }

    public static class GAME_STATE
    {
        public const GameState LOGIN = GameState.Login;
    }

    public enum QuestionType
    {
        /// <summary>
        /// Numbering starts at 1, so a default QuestionType of 0 matches no member.
        /// </summary>
        Crossword = 1, //纵横
        Choice = 2, //选择
        TrueFalse = 3, //判断
        Picture = 4, //图片
        LineMatch = 5 //连线
    }

    public enum QuestionClassify
    {
        Remember = 0, //记忆题
        Understand = 1 //理解题
    }
}

namespace BookMsg
{
    public enum RoomMemberType
    {
        RoomOwner = 0, //自己创建的房间，成员类型如此
        Participant = 1, //参与者
        Watcher = 2 //观战者
    }


}
