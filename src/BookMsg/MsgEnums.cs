/*
 * Values carried in message fields or kept from them. Question kinds take the numbers of
 * BookGame.QuestionType and BookGame.QuestionClassify, under the spellings the panels use.
 */
namespace BookMsg
{
    /// <summary>
    /// GameData.gameType: 0 is a chapter quiz.
    /// </summary>
    public enum GameType
    {
        Exam = 1,
        SelectionMatch = 2,
    }

    public enum QuestionType
    {
        Corssword = (int)BookGame.QuestionType.Crossword,
        CROSSWORD = Corssword,
        Choice = (int)BookGame.QuestionType.Choice,
        LineMatch = (int)BookGame.QuestionType.LineMatch,
        LINEMATCH = LineMatch,
    }

    /// <summary>
    /// Compared with int without a cast, so plain int constants.
    /// </summary>
    public static class ExerciseType
    {
        public const int crossword = (int)BookGame.QuestionType.Crossword;
        public const int choice = (int)BookGame.QuestionType.Choice;
        public const int linematch = (int)BookGame.QuestionType.LineMatch;
    }

    public enum KnowledgeType
    {
        REMEMBER = (int)BookGame.QuestionClassify.Remember,
    }

    /// <summary>
    /// RecMatchOver: Win and Tie are its isDraw values (1 is a draw), Leave is its type when a
    /// player left.
    /// </summary>
    public enum MatchOverType
    {
        Win = 0,
        Tie = 1,
        Leave = 2,
    }

    /// <summary>
    /// ReqQuitRoom/RecQuitRoom action.
    /// </summary>
    public enum RoomQuitAction
    {
        Quit = 0,
        Kick = 1,
    }

    /// <summary>
    /// School contest matchType: 1 a contest between pupils, 2 between classes.
    /// </summary>
    public enum PlayerType
    {
        Personal = 1,
        School = 2,
    }

    /// <summary>
    /// UserData.schoolType.
    /// </summary>
    public enum UserSchoolType
    {
        SMALL = 1,
    }
}
