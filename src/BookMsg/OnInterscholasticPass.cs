/*
 * Decodes the result of one stage attempt: the constructor wraps the received bytes, and getData
 * reads the header, then the match, stage, pass state, both scores and the opponent school, in
 * that order.
 */
using UnityEngine;
using BookMsg;

//突破成功消息返回
namespace BookMsg
{
	public class OnInterscholasticPass : MsgHead
	{
        public uint matchId; //比赛ID
		public byte stage; //轮次
		public byte isPassed; //闯关状态 ： 2：闯关成功 1：闯关失败
        public byte myScore; //当前轮次我方得分
        public byte competitorScore; //当前轮次对方得分
        public uint competitorSchool; //对方学校ID 关卡奖励为0

		public OnInterscholasticPass (byte[] buf )
		{ 
            protocol_id = 23523;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref matchId);
            // stage, isPassed and both scores are one byte each, so each score ranges from 0 to
            // 255.
            ba.read(ref stage);
            ba.read(ref isPassed);
            ba.read(ref myScore);
            ba.read(ref competitorScore);
            ba.read(ref competitorSchool);
		}
	}

}
