using BookCore;
using BookGame;
using BookMsg;
using UnityEngine;

namespace BookGame
{
    public class PvpMainPanel
    {
        static public PvpMainPanel instance = null;
        public PvpMainPanel()
        {
            instance = this;
        }

        public GameObject prefabRank;

        private uint sPvpId = 1;

        public void showPanel(bool show)
        {
            BkUtil.instance.SetObjVisible(null, show);
        }

        public void reqEnterHall()
        {
            Debug.LogError("进入匹配大厅");
            BMsgPvpEnter sendMsg = new BMsgPvpEnter();
            sendMsg.pvpId = sPvpId;
            InstanceMgr.netWorkMgr.SendMessage((ushort)NetCmdId.ReqPvpEnter, sendMsg);
        }

        public void reqPvpInfo(uint pvpId)
        {
            sPvpId = pvpId;
            PlayerInfo myInfo = InstanceMgr.playerData.proto.playerInfo; //主角信息
            //足球场测试
            if (pvpId != 1001 && myInfo.grade < 3)
            {
                BkUtil.instance.ShowMsgLabel("言灵师等级>=3才能参加其他对战");
                return;
            }

            bool has = PvpData.instance.SetPvpId(pvpId);
            if (!has)
            {
                Debug.LogError("客户端表中PvpId找不到＝" + pvpId);
                return;
            }

            BMsgPvpInfo sendMsg = new BMsgPvpInfo();
            sendMsg.pvpId = pvpId;
            InstanceMgr.netWorkMgr.SendMessage((ushort)NetCmdId.ReqPvpInfo, sendMsg);
        }

        //请求对战书本
        public void reqPvpBooks()
        {
            BMsgPvpBooks sendMsg = new BMsgPvpBooks();
            sendMsg.pvpId = sPvpId;
            InstanceMgr.netWorkMgr.SendMessage((ushort)NetCmdId.ReqPvpBooks, sendMsg);
        }
    }
}
