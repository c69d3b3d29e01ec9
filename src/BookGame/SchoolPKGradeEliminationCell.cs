/*
 * Shows one elimination pairing of a school PK match as a left and a right player panel, with a
 * draw or versus icon between them. Awake looks up each child widget once by path and stores it in
 * two EliminationUI holders, so Awake must run before setData. setData looks up each player in
 * Global.matchData by match id and user id. It then fills in the name, score and head sprite, and
 * lets EliminationUI.setState choose between the normal, win and lose views. Each method first
 * hands its call to an XLua hotfix delegate when one is set, and then skips its own body.
 */
namespace BookGame
{
    using UnityEngine;
    using XLua;

    public class SchoolPKGradeEliminationCell : MonoBehaviour
    {
        /// <summary>
        /// Index 0 holds the left panel, which is bound to userId1 and score1. Index 1 holds the
        /// right panel, bound to userId2 and score2. The holders in both slots are created only in
        /// Awake.
        /// </summary>
        private EliminationUI[] eliminationUI = new EliminationUI[2];
        private GameObject objDrawIcon;
        private GameObject objVsIcon;
        /// <summary>
        /// These are XLua hotfix hooks. When one is non-null, the matching constructor or method
        /// hands its whole call to it instead of running the C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Awake;
        private static DelegateBridge __Hotfix0_setData;

        public SchoolPKGradeEliminationCell()
        {
            DelegateBridge @base = _c__Hotfix0_ctor;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp3(this);
            }
        }

        /// <summary>
        /// Transform.Find returns null for a missing path, so a prefab that lacks any of these
        /// children makes the chained .gameObject or GetComponent call throw here.
        /// </summary>
        private void Awake()
        {
            DelegateBridge @base = __Hotfix0_Awake;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp3(this);
            }
            else
            {
                this.objDrawIcon = base.transform.Find("Draw").gameObject;
                this.objVsIcon = base.transform.Find("Vs").gameObject;
                this.eliminationUI[0] = new EliminationUI();
                this.eliminationUI[0].spriteHead = base.transform.Find("Left/Head").GetComponent<UISprite>();
                this.eliminationUI[0].objNormal = base.transform.Find("Left/Normal").gameObject;
                this.eliminationUI[0].labelNormalName = base.transform.Find("Left/Normal/Name").GetComponent<UILabel>();
                this.eliminationUI[0].labelNormalScore = base.transform.Find("Left/Normal/Score").GetComponent<UILabel>();
                this.eliminationUI[0].objWin = base.transform.Find("Left/Win").gameObject;
                this.eliminationUI[0].labelWinlName = base.transform.Find("Left/Win/Name").GetComponent<UILabel>();
                this.eliminationUI[0].labelWinScore = base.transform.Find("Left/Win/Score").GetComponent<UILabel>();
                this.eliminationUI[0].objLose = base.transform.Find("Left/Lose").gameObject;
                this.eliminationUI[0].labelLoselName = base.transform.Find("Left/Lose/Name").GetComponent<UILabel>();
                this.eliminationUI[0].labelLoseScore = base.transform.Find("Left/Lose/Score").GetComponent<UILabel>();
                this.eliminationUI[0].objMVP = base.transform.Find("Left/MVP").gameObject;
                this.eliminationUI[1] = new EliminationUI();
                this.eliminationUI[1].objNormal = base.transform.Find("Right/Normal").gameObject;
                this.eliminationUI[1].labelNormalName = base.transform.Find("Right/Normal/Name").GetComponent<UILabel>();
                this.eliminationUI[1].spriteHead = base.transform.Find("Right/Head").GetComponent<UISprite>();
                this.eliminationUI[1].labelNormalScore = base.transform.Find("Right/Normal/Score").GetComponent<UILabel>();
                this.eliminationUI[1].objWin = base.transform.Find("Right/Win").gameObject;
                this.eliminationUI[1].labelWinlName = base.transform.Find("Right/Win/Name").GetComponent<UILabel>();
                this.eliminationUI[1].labelWinScore = base.transform.Find("Right/Win/Score").GetComponent<UILabel>();
                this.eliminationUI[1].objLose = base.transform.Find("Right/Lose").gameObject;
                this.eliminationUI[1].labelLoselName = base.transform.Find("Right/Lose/Name").GetComponent<UILabel>();
                this.eliminationUI[1].labelLoseScore = base.transform.Find("Right/Lose/Score").GetComponent<UILabel>();
                this.eliminationUI[1].objMVP = base.transform.Find("Right/MVP").gameObject;
                // Only the MVP markers are hidden here. The normal, win and lose views keep their
                // prefab state until setState runs.
                this.eliminationUI[0].objMVP.gameObject.SetActive(false);
                this.eliminationUI[1].objMVP.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Both sides are redrawn on each call. A side whose player is not found in
        /// Global.matchData keeps its previous text, head and state. mvp is compared against each
        /// user id to decide whether that side's MVP marker shows. isSelStage together with a
        /// Waiting match resets both sides to a pre-match look.
        /// </summary>
        public void setData(BookMsg.SchoolPKMatchInfo match, BookMsg.SchoolPKEliminationInfo info, uint mvp, bool isSelStage)
        {
            DelegateBridge @base = __Hotfix0_setData;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp84(this, match, info, mvp, isSelStage);
            }
            else
            {
                BookMsg.SchoolPKPlayerInfo player2;
                // Room state 2 with winner 0 is a finished draw, so the draw icon replaces the
                // versus icon. Any other combination, including state 2 with a non-zero winner,
                // shows the versus icon.
                if ((info.roomState == 2) && (info.winner == 0))
                {
                    this.objDrawIcon.SetActive(true);
                    this.objVsIcon.SetActive(false);
                }
                else
                {
                    this.objDrawIcon.SetActive(false);
                    this.objVsIcon.SetActive(true);
                }
                uint matchId = match.matchId;
                BookMsg.SchoolPKPlayerInfo player1 = Global.matchData.getPlayer(matchId, info.userId1);
                if (player1 != null)
                {
                    // The name and score are written into all three views, so whichever view
                    // setState leaves active shows current values.
                    this.eliminationUI[0].labelNormalName.text = player1.userName;
                    this.eliminationUI[0].labelWinlName.text = player1.userName;
                    this.eliminationUI[0].labelLoselName.text = player1.userName;
                    this.eliminationUI[0].labelNormalScore.text = info.score1.ToString();
                    this.eliminationUI[0].labelWinScore.text = info.score1.ToString();
                    this.eliminationUI[0].labelLoseScore.text = info.score1.ToString();
                    Global.setHead(this.eliminationUI[0].spriteHead, player1.clothId, player1.sex);
                    this.eliminationUI[0].setState(info.roomState, info.userId1, info.winner);
                    this.eliminationUI[0].objMVP.SetActive(info.userId1 == mvp);
                    // In a Waiting match during the selection stage the pairing has not been
                    // played. The normal score reads 0, state 0 leaves only the normal view
                    // visible, and the MVP marker is hidden. The win and lose labels keep the real
                    // score, but they are hidden.
                    if ((match.state == MatchData.MatchState.Waiting) && isSelStage)
                    {
                        this.eliminationUI[0].labelNormalScore.text = "0";
                        this.eliminationUI[0].setState(0, info.userId1, info.winner);
                        this.eliminationUI[0].objMVP.SetActive(false);
                    }
                }
                player2 = Global.matchData.getPlayer(matchId, info.userId2);
                if (player2 != null)
                {
                    this.eliminationUI[1].labelNormalName.text = player2.userName;
                    this.eliminationUI[1].labelWinlName.text = player2.userName;
                    this.eliminationUI[1].labelLoselName.text = player2.userName;
                    this.eliminationUI[1].labelNormalScore.text = info.score2.ToString();
                    this.eliminationUI[1].labelWinScore.text = info.score2.ToString();
                    this.eliminationUI[1].labelLoseScore.text = info.score2.ToString();
                    Global.setHead(this.eliminationUI[1].spriteHead, player2.clothId, player2.sex);
                    this.eliminationUI[1].setState(info.roomState, info.userId2, info.winner);
                    this.eliminationUI[1].objMVP.SetActive(info.userId2 == mvp);
                    if ((match.state == MatchData.MatchState.Waiting) && isSelStage)
                    {
                        this.eliminationUI[1].labelNormalScore.text = "0";
                        // With state 0, setState's result does not depend on the id passed, so
                        // only the normal view shows.
                        this.eliminationUI[1].setState(0, info.userId1, info.winner);
                        this.eliminationUI[1].objMVP.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the widgets of one side. objNormal, objWin and objLose are alternative views of
        /// the same name and score, switched on and off by setState.
        /// </summary>
        private class EliminationUI
        {
            public GameObject objNormal;
            public UILabel labelNormalName;
            public UISprite spriteHead;
            public UILabel labelNormalScore;
            public GameObject objWin;
            public UILabel labelWinlName;
            public UILabel labelWinScore;
            public GameObject objLose;
            public UILabel labelLoselName;
            public UILabel labelLoseScore;
            public GameObject objMVP;
            private static DelegateBridge _c__Hotfix0_ctor;
            private static DelegateBridge __Hotfix0_setState;

            public EliminationUI()
            {
                DelegateBridge @base = _c__Hotfix0_ctor;
                if (@base != null)
                {
                    @base.__Gen_Delegate_Imp3(this);
                }
            }

            /// <summary>
            /// Worked cases: state 0 or 1 shows only the normal view. State 2 with winner equal to
            /// uId shows win. State 2 with winner 0, a draw, shows win on both sides. State 2 with
            /// any other non-zero winner shows lose. Any state above 2 hides all three views.
            /// </summary>
            public void setState(byte state, uint uId, uint winner)
            {
                DelegateBridge @base = __Hotfix0_setState;
                if (@base != null)
                {
                    @base.__Gen_Delegate_Imp85(this, state, uId, winner);
                }
                else
                {
                    this.objNormal.SetActive(state < 2);
                    this.objWin.SetActive(((state == 2) && (uId == winner)) || ((state == 2) && (winner == 0)));
                    this.objLose.SetActive(((state == 2) && (uId != winner)) && (winner != 0));
                }
            }
        }
    }
}
