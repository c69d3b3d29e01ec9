using BookMsg;
using BookNet;
using UnityEngine;

namespace BookGame
{
    public class PvpRankCell
    {
        //控件引用
        [SerializeField] private ImageButton headComp;
        [SerializeField] private UILabel nameComp;
        [SerializeField] private UILabel vipGradeComp;
        [SerializeField] private UILabel clanIdComp;
        [SerializeField] private UILabel rankComp;
        [SerializeField] private UILabel teahelpLvComp;
        [SerializeField] private UILabel modenameComp;
        [SerializeField] private UILabel changComp;
        [SerializeField] private UILabel changlvComp;

        //设置数据
        public void setPvpData(PlayerInfo playerInfo, int type = 0)
        {
            //数据赋值
            headComp.SetPlayerInfo(playerInfo);
            nameComp.text = playerInfo.playerName;
            vipGradeComp.text = "V" + playerInfo.vipGrade;
            clanIdComp.text = playerInfo.clanName;
            rankComp.text = "第" + playerInfo.wrank + "名";
            teahelpLvComp.text = playerInfo.teachLevel + "级";

            if (type == 1)
            {
                modenameComp.text = "魔语";
                changComp.text = "词语招式：";
                changlvComp.text = playerInfo.spName;
            }

            if (type == 2)
            {
                modenameComp.text = "学识";
            }
        }
    }
}
