/*
 * Defines the message classes for chapter answering, exams, reading tasks, and device and
 * finger-vein registration, each tagged with a numeric protocol_id set by its parameterless
 * constructor. Request classes (Req*) are filled by the caller and serialized by packData, which
 * writes the fields between packHeader and packTail; response classes (Rec*) are decoded by
 * getData, which calls getHeader first and then reads the fields in a fixed order. For every
 * request/response pair shown, the response id is the request id plus 20000, for example 2220 and
 * 22220. The order of reads and writes is the wire layout, so reordering, adding or removing one
 * shifts every later field. Repeated sections are encoded as a ushort count followed by that many
 * records.
 */
namespace BookMsg
{
	using System.Net.Sockets;
	using System.Collections.Generic;
	using LitJson;
	using XLua;
	
	#region # CLASS
	
	#region ChapterInfo

	/// <summary>
	/// Plain record filled by RecChapterInfo.getData in the order chapterID, star, cd, state; it
	/// needs no constructor because every field is a value type that defaults to zero.
	/// </summary>
	public class ChapterInfo // 章节信息
	{
		public uint chapterID; // 章节ID
		public byte star; // 星星
		public uint cd; // 剩余CD时间（秒）
		public byte state; // 当前状态：0-未解锁，1-已解锁，2-已答题,3-已结束
	}

	#endregion // ChapterInfo

	#region RecChapterInfo

	public class RecChapterInfo : MsgHead // 推送玩家章节信息
	{
		public List<ChapterInfo> listChapter; // 章节信息列表
		
		/// <summary>
		/// Builds an empty message locally with id 22210; no request class in this file uses the
		/// matching id 2210.
		/// </summary>
		public RecChapterInfo()
		{
			listChapter = new List<ChapterInfo>();
			this.protocol_id = 22210;
		}
		
		/// <summary>
		/// Decoding constructor: the list is created before getData because getData only appends to
		/// it, and this path does not assign protocol_id itself.
		/// </summary>
		public RecChapterInfo(byte[] buf)
		{
			listChapter = new List<ChapterInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			// The header is consumed before the body, so the count below is read from the first
			// body position.
			this.getHeader(ba);
			// The count is a ushort, so at most 65535 chapters; a count of zero leaves the list
			// empty.
			ushort listChapterNum = 0;
			ba.read(ref listChapterNum);
			// Records are appended without clearing, so calling getData twice on the same object
			// would leave both sets in listChapter.
			for (ushort i = 0; i < listChapterNum; ++i)
			{
				ChapterInfo info = new ChapterInfo();
				ba.read(ref info.chapterID); // 章节ID
				ba.read(ref info.star); // 星星
				ba.read(ref info.cd); // 剩余CD时间（秒）
				ba.read(ref info.state); // 当前状态：0-未解锁，1-已解锁，2-已答题,3-已结束
				listChapter.Add(info);
			}
		}
	}

	#endregion // RecChapterInfo

	#region ReqAnswerBegin

	public class ReqAnswerBegin : MsgHead // 请求开始进行答题
	{
		public uint userID; // 用户ID
		public uint bookID; // 十进制书ID
		public uint chapterID; // 章节ID
		
		public ReqAnswerBegin()
		{
			this.protocol_id = 2220;
		}
		
		/// <summary>
		/// This class does not override getData, so decoding a buffer here uses the base class's
		/// getData.
		/// </summary>
		public ReqAnswerBegin(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Layout is header, then userID, bookID and chapterID as uints in that order, then tail;
		/// the server side must read them in the same order.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(bookID); // 十进制书ID
			ba.write(chapterID); // 章节ID
			this.packTail(ba);
		}
	}

	#endregion // ReqAnswerBegin

	#region RecAnswerBegin

	public class RecAnswerBegin : MsgHead // 推送答题开始的结果
	{
		/// <summary>
		/// Signed because the result codes include negative values; the range is -128 to 127.
		/// </summary>
		public sbyte result; // 开始答题结果：-2-此之前题目未完成；-1-不能开考；0-收费开考；1-可以开考
		public uint cd; // 剩余CD时间（秒）
		
		public RecAnswerBegin()
		{
			this.protocol_id = 22220;
		}
		
		public RecAnswerBegin(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			// result is a single signed byte and must be read before cd, matching the server's
			// write order.
			ba.read(ref result); // 开始答题结果：-2-此之前题目未完成；-1-不能开考；0-收费开考；1-可以开考
			ba.read(ref cd); // 剩余CD时间（秒）
		}
	}

	#endregion // RecAnswerBegin

	#region ReqAnswerEnd

	public class ReqAnswerEnd : MsgHead // 请求结束进行答题
	{
		public uint userID; // 用户ID
		public uint bookID; // 十进制书ID
		public uint chapterID; // 章节ID
		/// <summary>
		/// Both scores are ushort, so each is limited to 0..65535 on the wire.
		/// </summary>
		public ushort mright; // 数学分数
		public ushort tright; // 理解分数
		public float answerTime; // 耗时（单位：分钟）
		
		public ReqAnswerEnd()
		{
			this.protocol_id = 2221;
		}
		
		public ReqAnswerEnd(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(bookID); // 十进制书ID
			ba.write(chapterID); // 章节ID
			ba.write(mright); // 数学分数
			ba.write(tright); // 理解分数
			// answerTime is the only float in this file's requests and is written last before the
			// tail.
			ba.write(answerTime); // 耗时（单位：分钟）
			this.packTail(ba);
		}
	}

	#endregion // ReqAnswerEnd

	#region RecAnswerEnd

	public class RecAnswerEnd : MsgHead // 推送答题结束的战绩
	{
		public uint gold; // 本局总奖励金币 = 金币奖励 + 单日首次金币奖励 + 历史最高分奖励金币
		public uint star; // 星星数
		public uint awardGold; // 单日首次奖励的金币数
		public byte chapterStar; // 历史最大章节星星
		public List<RankInfo> listRank; // 成绩排名。提示：服务器按照：排名由小到大，成绩从好到差排列
		public RankInfo myRank; // 玩家自己的排名。提示：myRank为null时表示玩家自己没有成绩
		public byte tryNum; // 试用次数
		public byte state; // 答题之后的章节状态：2-当前试用未结束。3-当前试用已结束,弹框确认返回书城。
		
		/// <summary>
		/// myRank is created up front because getData writes into its fields in place rather than
		/// assigning a new object.
		/// </summary>
		public RecAnswerEnd()
		{
			listRank = new List<RankInfo>();
			myRank = new RankInfo();
			this.protocol_id = 22221;
		}
		
		public RecAnswerEnd(byte[] buf)
		{
			listRank = new List<RankInfo>();
			myRank = new RankInfo();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref gold); // 本局总奖励金币 = 金币奖励 + 单日首次金币奖励 + 历史最高分奖励金币
			ba.read(ref star); // 星星数
			ba.read(ref awardGold); // 单日首次奖励的金币数
			ba.read(ref chapterStar); // 历史最大章节星星
			// The rank list count is a ushort; each item carries rank, name, grade, class, the
			// three star counts and star, in that order.
			ushort listRankNum = 0;
			ba.read(ref listRankNum);
			for (ushort i = 0; i < listRankNum; ++i)
			{
				var item = new RankInfo();
				ba.read(ref item.rank);
				ba.read(ref item.name);
				ba.read(ref item.gradeNo); // 年级编号
				ba.read(ref item.classNo); // 班级编号
				ba.read(ref item.star3); // 全部3星用户数
				ba.read(ref item.star2); // 全部2星用户数
				ba.read(ref item.star1); // 全部1星用户数
				ba.read(ref item.star); // 星星数，单局最大1
				listRank.Add(item);
			}
			// myRank is read unconditionally after the list, in the same layout as a list item, so
			// the payload always holds one extra rank record; with listRankNum 3, four rank
			// records are read before tryNum.
			ba.read(ref myRank.rank);
			ba.read(ref myRank.name);
			ba.read(ref myRank.gradeNo); // 年级编号
			ba.read(ref myRank.classNo); // 班级编号
			ba.read(ref myRank.star3); // 全部3星用户数
			ba.read(ref myRank.star2); // 全部2星用户数
			ba.read(ref myRank.star1); // 全部1星用户数
			ba.read(ref myRank.star); // 星星数，单局最大1
			// tryNum and state follow the rank data, so any change to the rank record layout would
			// misplace them.
			ba.read(ref tryNum); // 试用次数
			ba.read(ref state); // 答题之后的章节状态：2-当前试用未结束。3-当前试用已结束,弹框确认返回书城。
		}
	}

	#endregion // RecAnswerEnd

	#region ReqUseItem

	public class ReqUseItem : MsgHead // 请求使用道具或出题金币
	{
		public uint userID; // 用户ID
		public uint bookID; // 十进制书ID
		public uint chapterID; // 章节ID
		public uint itemID; // 道具ID
		
		public ReqUseItem()
		{
			this.protocol_id = 2223;
		}
		
		public ReqUseItem(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Four uints follow the header: userID, bookID, chapterID, itemID.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(bookID); // 十进制书ID
			ba.write(chapterID); // 章节ID
			ba.write(itemID); // 道具ID
			this.packTail(ba);
		}
	}

	#endregion // ReqUseItem

	#region RecUseItem

	public class RecUseItem : MsgHead // 推送使用道具结果
	{
		/// <summary>
		/// Single signed byte, so positive results are limited to 127 and errors to -128..-1.
		/// </summary>
		public sbyte result; // 使用道具结果：正整数表示使用道具后的；负整数表示错误代码
		public uint itemID; // 道具ID1001~1021
		public uint itemCount; // 可用次数
		
		public RecUseItem()
		{
			this.protocol_id = 22223;
		}
		
		public RecUseItem(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref result); // 使用道具结果：正整数表示使用道具后的；负整数表示错误代码
			ba.read(ref itemID); // 道具ID1001~1021
			ba.read(ref itemCount); // 可用次数
		}
	}

	#endregion // RecUseItem

	#region ReqExam

	public class ReqExam : MsgHead // 请求考试列表
	{
		public uint userID; // 用户ID
		
		public ReqExam()
		{
			this.protocol_id = 2300;
		}
		
		public ReqExam(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Only userID sits between header and tail.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			this.packTail(ba);
		}
	}

	#endregion // ReqExam

	#region ExamInfo

	public class ExamInfo // 考试信息
	{
		public uint examID; // 考试ID
		public string title; // 标题
		public string beginTime; // 开始时间：yyyy-MM-dd HH:mm:ss
		public string endTime; // 截止时间：yyyy-MM-dd HH:mm:ss
		public uint leftTime; // 距离考试剩余时间（秒）
		public List<uint> listBook; // 书ID列表（一体机上要求用logo.jpg，移动端用imageUrl.jpg）

		/// <summary>
		/// Strings start empty and the list is created so a new object has no null members and
		/// getData can append book IDs directly.
		/// </summary>
		public ExamInfo()
		{
			title = string.Empty;
			beginTime = string.Empty;
			endTime = string.Empty;
			listBook = new List<uint>();
		}
	}

	#endregion // ExamInfo

	#region RecExam

	public class RecExam : MsgHead // 推送考试列表
	{
		public List<ExamInfo> listExam; // 考试信息列表，元素个数=0表示没有考试
		
		public RecExam()
		{
			listExam = new List<ExamInfo>();
			this.protocol_id = 22300;
		}
		
		public RecExam(byte[] buf)
		{
			listExam = new List<ExamInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ushort listExamNum = 0;
			// Outer count of exams; each exam then carries its own inner book count.
			ba.read(ref listExamNum);
			for (ushort i = 0; i < listExamNum; ++i)
			{
				ExamInfo info = new ExamInfo();
				ba.read(ref info.examID); // 考试ID
				ba.read(ref info.title); // 标题
				ba.read(ref info.beginTime); // 开始时间：yyyy-MM-dd HH:mm:ss
				ba.read(ref info.endTime); // 截止时间：yyyy-MM-dd HH:mm:ss
				ba.read(ref info.leftTime); // 距离考试剩余时间（秒）
				// Nested count per exam: with two exams where the first has listBookNum 3, three
				// uints are read after the first exam's leftTime, and only then the second exam's
				// examID.
				ushort listBookNum = 0;
				ba.read(ref listBookNum);
				for (ushort j = 0; j < listBookNum; ++j)
				{
					uint val = 0;
					ba.read(ref val); // 书ID列表（一体机上要求用logo.jpg，移动端用imageUrl.jpg）
					info.listBook.Add(val);
				}
				listExam.Add(info);
			}
		}
	}

	#endregion // RecExam

	#region ReqExamBegin

	public class ReqExamBegin : MsgHead // 请求开始考试
	{
		public uint userID; // 用户ID
		public uint examID; // 考试ID
		
		public ReqExamBegin()
		{
			this.protocol_id = 2301;
		}
		
		public ReqExamBegin(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// userID and examID are written as uints in that order.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(examID); // 考试ID
			this.packTail(ba);
		}
	}

	#endregion // ReqExamBegin

	#region QuestionInfo

	/// <summary>
	/// Plain pair of uints filled by RecExamBegin.getData, bookID first.
	/// </summary>
	public class QuestionInfo // 抽取的题目信息
	{
		public uint bookID; // 十进制书ID
		public uint questionID; // 题目ID
	}

	#endregion // QuestionInfo

	#region RecExamBegin

	public class RecExamBegin : MsgHead // 推送考试信息数据
	{
		public List<QuestionInfo> listQuestion; // 考试题目包括十进制书ID和题目ID
		public uint leftTime; // 考试剩余时间。leftTime = 0 表示无法考试；其它则表示允许考试的剩余时间
		
		public RecExamBegin()
		{
			listQuestion = new List<QuestionInfo>();
			this.protocol_id = 22301;
		}
		
		public RecExamBegin(byte[] buf)
		{
			listQuestion = new List<QuestionInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			// Question count is a ushort; each question contributes two uints.
			ushort listQuestionNum = 0;
			ba.read(ref listQuestionNum);
			for (ushort i = 0; i < listQuestionNum; ++i)
			{
				QuestionInfo info = new QuestionInfo();
				ba.read(ref info.bookID); // 十进制书ID
				ba.read(ref info.questionID); // 题目ID
				listQuestion.Add(info);
			}
			// leftTime follows the whole question list, so it is read only after all pairs; with 5
			// questions, 10 uints precede it.
			ba.read(ref leftTime); // 考试剩余时间。leftTime = 0 表示无法考试；其它则表示允许考试的剩余时间
		}
	}

	#endregion // RecExamBegin

	#region ReqExamEnd

	public class ReqExamEnd : MsgHead // 请求结束考试
	{
		public uint userID; // 用户ID
		public uint examID; // 考试ID
		public ushort right; // 正确题数
		
		public ReqExamEnd()
		{
			this.protocol_id = 2302;
		}
		
		public ReqExamEnd(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// right is a ushort, so the count of correct answers is limited to 65535.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(examID); // 考试ID
			ba.write(right); // 正确题数
			this.packTail(ba);
		}
	}

	#endregion // ReqExamEnd

	#region RecExamEnd

	public class RecExamEnd : MsgHead // 推送得分
	{
		public byte score; // 得分
		
		public RecExamEnd()
		{
			this.protocol_id = 22302;
		}
		
		public RecExamEnd(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			// score is one byte, so values range 0..255.
			ba.read(ref score); // 得分
		}
	}

	#endregion // RecExamEnd

	#region ReqReadTask

	public class ReqReadTask : MsgHead // 请求阅读任务
	{
		public uint userID; // 用户ID
		
		public ReqReadTask()
		{
			this.protocol_id = 2303;
		}
		
		public ReqReadTask(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Only userID sits between header and tail.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			this.packTail(ba);
		}
	}

	#endregion // ReqReadTask

	#region TaskInfo

	public class TaskInfo // 任务信息
	{
		public uint bookID; // 十进制书ID
		public string bookName; // 书名
		public ushort finishTime; // 阅读完成时间（单位：分钟）
		public byte flag; // 完成标记，0-未完成，1-已完成
		public byte type; // 阅读类型，0-推荐书，1-题库书

		/// <summary>
		/// bookName starts empty so the field is never null before decoding.
		/// </summary>
		public TaskInfo()
		{
			bookName = string.Empty;
		}
	}

	#endregion // TaskInfo

	#region RecReadTask

	public class RecReadTask : MsgHead // 推送阅读任务信息
	{
		public List<TaskInfo> listTask; // 任务信息列表，按照flag升序、bookID升序预排序
		
		public RecReadTask()
		{
			listTask = new List<TaskInfo>();
			this.protocol_id = 22303;
		}
		
		public RecReadTask(byte[] buf)
		{
			listTask = new List<TaskInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Each task record is read as bookID, bookName, finishTime, flag, type; the list keeps the
		/// server's order because it is only appended to.
		/// </summary>
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ushort listTaskNum = 0;
			ba.read(ref listTaskNum);
			for (ushort i = 0; i < listTaskNum; ++i)
			{
				TaskInfo info = new TaskInfo();
				ba.read(ref info.bookID); // 十进制书ID
				ba.read(ref info.bookName); // 书名
				ba.read(ref info.finishTime); // 阅读完成时间（单位：分钟）
				ba.read(ref info.flag); // 完成标记，0-未完成，1-已完成
				ba.read(ref info.type); // 阅读类型，0-推荐书，1-题库书
				listTask.Add(info);
			}
		}
	}

	#endregion // RecReadTask

	#region RecNewTask

	public class RecNewTask : MsgHead // 新阅读任务
	{
		public byte newTask; // 1-新阅读任务
		
		public RecNewTask()
		{
			this.protocol_id = 22304;
		}
		
		public RecNewTask(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// The body is a single byte following the header.
		/// </summary>
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref newTask); // 1-新阅读任务
		}
	}

	#endregion // RecNewTask

	#region ReqSchoolByMac

	public class ReqSchoolByMac : MsgHead // 终端获取学校设置
	{
		public string mac; // MAC码
		
		public ReqSchoolByMac()
		{
			mac = string.Empty;
			this.protocol_id = 2400;
		}
		
		/// <summary>
		/// mac is initialized to empty before decoding so it is not null even if the buffer leaves
		/// it unset.
		/// </summary>
		public ReqSchoolByMac(byte[] buf)
		{
			mac = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// The string is written through ByteArray's string overload, so its encoding on the wire
		/// is decided by ByteArray.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(mac); // MAC码
			this.packTail(ba);
		}
	}

	#endregion // ReqSchoolByMac

	#region RecSchoolByMac

	public class RecSchoolByMac : MsgHead // 推送学校设置
	{
		public uint schoolID; // 学校ID
		public uint gradeID; // 年级ID
		public byte gradeNo; // 年级号
		public uint classID; // 班级ID
		public byte classNo; // 班级号
		public byte specialFlag; // 0=普通；1=榜首
		public byte cameraFlag; // 启用摄像头：0=不启用；1=启用
		
		public RecSchoolByMac()
		{
			this.protocol_id = 22400;
		}
		
		public RecSchoolByMac(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Seven fields in fixed order: the three IDs are uints, while grade number, class number
		/// and both flags are single bytes.
		/// </summary>
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref schoolID); // 学校ID
			ba.read(ref gradeID); // 年级ID
			ba.read(ref gradeNo); // 年级号
			ba.read(ref classID); // 班级ID
			ba.read(ref classNo); // 班级号
			ba.read(ref specialFlag); // 0=普通；1=榜首
			ba.read(ref cameraFlag); // 启用摄像头：0=不启用；1=启用
		}
	}

	#endregion // RecSchoolByMac

	#region ReqRegMac

	public class ReqRegMac : MsgHead // 申请MACCODE
	{
		public string mac; // MAC码
		public string macNew; // 采用手机UUID的MAC码
		public uint schoolID; // 学校ID
		
		public ReqRegMac()
		{
			mac = string.Empty;
			macNew = string.Empty;
			this.protocol_id = 2401;
		}
		
		public ReqRegMac(byte[] buf)
		{
			mac = string.Empty;
			macNew = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// Both MAC strings are written before schoolID, so the receiver reads two strings and then
		/// a uint.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(mac); // MAC码
			ba.write(macNew); // 采用手机UUID的MAC码
			ba.write(schoolID); // 学校ID
			this.packTail(ba);
		}
	}

	#endregion // ReqRegMac

	#region RecRegMac

	public class RecRegMac : MsgHead // 推送分配的maccode
	{
		public uint schoolID; // 学校ID
		public string maccode; // 分配的机器号
		public byte specialFlag; // 0=普通；1=榜首
		
		public RecRegMac()
		{
			maccode = string.Empty;
			this.protocol_id = 22401;
		}
		
		public RecRegMac(byte[] buf)
		{
			maccode = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// schoolID, maccode and specialFlag are read in this order; maccode is a string, so its
		/// length comes from ByteArray's string format.
		/// </summary>
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref schoolID); // 学校ID
			ba.read(ref maccode); // 分配的机器号
			ba.read(ref specialFlag); // 0=普通；1=榜首
		}
	}

	#endregion // RecRegMac

	#region ReqRegFinger

	public class ReqRegFinger : MsgHead // 发送请求录入指静脉
	{
		public uint userID; // 用户ID
		public string finger1; // 指静脉图
		public string finger2; // 指静脉图
		public string fingerTemplate; // 指静脉模板
		
		public ReqRegFinger()
		{
			finger1 = string.Empty;
			finger2 = string.Empty;
			fingerTemplate = string.Empty;
			this.protocol_id = 2402;
		}
		
		public ReqRegFinger(byte[] buf)
		{
			finger1 = string.Empty;
			finger2 = string.Empty;
			fingerTemplate = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// The two images and the template are written as strings after userID, in the order
		/// finger1, finger2, fingerTemplate.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID); // 用户ID
			ba.write(finger1); // 指静脉图
			ba.write(finger2); // 指静脉图
			ba.write(fingerTemplate); // 指静脉模板
			this.packTail(ba);
		}
	}

	#endregion // ReqRegFinger

	#region RecRegFinger

	public class RecRegFinger : MsgHead // 推送录入指静脉结果
	{
		public byte result; // 0-成功 1-失败
		public string msg; // 错误消息
		
		public RecRegFinger()
		{
			msg = string.Empty;
			this.protocol_id = 22402;
		}
		
		public RecRegFinger(byte[] buf)
		{
			msg = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		
		/// <summary>
		/// msg is read regardless of result, so the payload carries the string even when result is
		/// 0.
		/// </summary>
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref result); // 0-成功 1-失败
			ba.read(ref msg); // 错误消息
		}
	}

	#endregion // RecRegFinger

	#endregion // CLASS
}
