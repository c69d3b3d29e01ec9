/*
 * Drives the exam list, the exam start and the result screen, and polls for upcoming exams.
 * reqExam asks the game server for the exam list, and recExam handles the reply in one of two
 * modes chosen by the notify flag. In list mode it first downloads any book the exams need that is
 * missing or out of date, then rebuilds the grid. In notify mode, set by the 900-second timer, it
 * only posts an announcement. startExam records examID before its request, because recExamBegin
 * reads that field when it passes the matched questions to AnswerPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame{
public class ExamPanel : MonoBehaviour {
	/// <summary>
	/// Child named "Window", found in Awake; showPanel and showResult toggle it against
	/// windowResult.
	/// </summary>
	private GameObject window;
	public UILabel labelStar;
	public GameObject btnBack;

	public UIGrid gridExam;
	public GameObject prefabExamCell;

	public GameObject windowResult;
	public GameObject go100;
	public GameObject goCrown;
	public UISprite spriteHead;
	public UISprite spriteStar;
	public UISprite spriteBorder1;
	public UISprite spriteBorder2;
	public UISprite spriteScore1;
	public UISprite spriteScore2;
	public UILabel labelBook;
	public GameObject btnResultBack;

	public static ExamPanel instance;

	/// <summary>
	/// Replaced wholesale by each exam-list reply; refresh builds one cell per entry.
	/// </summary>
	private List<BookMsg.ExamInfo> listExam = new List<BookMsg.ExamInfo>();
	/// <summary>
	/// Set by startExam and read by recExamBegin, which receives no exam id of its own.
	/// </summary>
	private int examID;
	/// <summary>
	/// When true, the next exam-list reply only posts an announcement and then clears the flag.
	/// </summary>
	private bool notify;
	// Use this for initialization
	void Awake () {
		instance = this;
		window = transform.Find("Window").gameObject;
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btnBack).onClick = ((GameObject go)=>{
			showPanel(false);
			MainPanel.instance.showPanel(true);
		});
		// Sound is turned back on here because recExamBegin turned it off when the exam began.
		UIEventListener.Get(btnResultBack).onClick = ((GameObject go)=>{
			showPanel(false);
			SoundManager.instance.setEnable(true);
			MainPanel.instance.showPanel(true);
		});

		// Handlers are registered in Start, so replies that arrive before this object has started
		// are not routed here.
		MessageManager.register(22300, recExam);
		MessageManager.register(22301, recExamBegin);
	}
	
	public void showPanel(bool bShow){
		window.SetActive(bShow);
		// Every show or hide also hides the result window; showResult is the only place that opens
		// it.
		windowResult.SetActive(false);
		if(bShow){
			Global.curPanel = gameObject;
			BgManager.instance.show(BgManager.BgTex.Book);
		}
	}

	public void reqExam(){
		BookMsg.ReqExam req = new BookMsg.ReqExam();
		req.userID = (uint)Global.userData.userID;
		NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	void recExam(int id, byte[] buf){
		BookMsg.RecExam rsp = new BookMsg.RecExam(buf);
		listExam = new List<BookMsg.ExamInfo>(rsp.listExam);
		// List mode collects download tasks from the book ids of every exam: a book with no local
		// data is queued with an empty update time, and a book whose library entry has a different
		// updateTime is queued with that time.
		if(!notify){
			List<BookManager.DownloadTask> listToDownload = new List<BookManager.DownloadTask>();
			foreach(BookMsg.ExamInfo exam in listExam){
				foreach(uint book in exam.listBook){
					BookData data = DataManager.instance.getBookData((int)book);
					if(data == null){
						BookManager.DownloadTask task = new BookManager.DownloadTask((int)book, null, string.Empty, null);
						listToDownload.Add(task);
					}else{
						// A book id that appears in several library entries with different times
						// would queue one task per mismatch.
						foreach(BookMsg.BookInfo info in BooksPanel.instance.library){
							if(info.bookID == (int)book && info.updateTime != data.updateTime){
								BookManager.DownloadTask task = new BookManager.DownloadTask((int)book, null, info.updateTime, null);
								listToDownload.Add(task);
							}
						}
					}
				}
			}
			// Nothing to download means the grid can be shown at once; otherwise the panel opens
			// only in the download callback.
			if(listToDownload.Count == 0){
				refresh();
			}else{
				ConfirmPanel.instance.show("正在下载书目。。。", 0, 8f);
				BookManager.instance.downloadTasks(listToDownload, ()=>{
					ConfirmPanel.instance.hide(false);
					refresh();
				});
			}
		}else{
			notify = false;
			BookMsg.ExamInfo next = null;
			BookMsg.ExamInfo cur = null;
			// cur ends as the last exam whose leftTime is zero or less; next ends as the one with
			// the smallest positive leftTime, and on a tie the later one. For example, leftTimes
			// 0, 300 and 120 give cur = first and next = third, because 120 is not greater than
			// 300.
			for(int i=0; i<listExam.Count; i++){
				BookMsg.ExamInfo info = listExam[i];
				if(info.leftTime <= 0){
					cur = info;
				}else{
					if(next != null && next.leftTime > 0 && info.leftTime > next.leftTime){
						continue;
					}
					next = info;
				}
			}
			// The announcement depends on which exists: both gives a started-and-upcoming message,
			// only next gives its date and time, only cur says an exam is running, and neither
			// posts nothing.
			if(next != null && cur != null){
				AnnouncePanel.instance.add("你"+Convert.ToDateTime(cur.beginTime).ToString("H:mm分")+"的考试已经开考，"+Convert.ToDateTime(next.beginTime).ToString("H:mm分")+"的考试请做好准备", 1, false);
			}else if(next != null){
				AnnouncePanel.instance.add("你的考试将在"+Convert.ToDateTime(next.beginTime).ToString("M月d日 H:mm分")+"开始", 1, false);
			}else if(cur != null){
				AnnouncePanel.instance.add("你的考试已经开始了，请快去吧", 1, false);
			}
		}
	}

	/// <summary>
	/// Hides the main panel, then destroys all old cells and builds new ones from listExam, so the
	/// grid always mirrors the latest reply.
	/// </summary>
	void refresh(){
		MainPanel.instance.showPanel(false);
		showPanel(true);
		labelStar.text = Global.userData.star.ToString();

		List<Transform> list = gridExam.GetChildList();
		foreach(Transform trans in list){
			GameObject.Destroy(trans.gameObject);
		}

		foreach(BookMsg.ExamInfo info in listExam){
			GameObject go = NGUITools.AddChild(gridExam.gameObject, prefabExamCell);
			ExamCell cell = go.GetComponent<ExamCell>();
			cell.setData(info);
		}
		gridExam.repositionNow = true;
		gridExam.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	public void startExam(int exam){
		examID = exam;
		BookMsg.ReqExamBegin req = new BookMsg.ReqExamBegin();
		req.userID = (uint)Global.userData.userID;
		req.examID = (uint)examID;
		NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	void recExamBegin(int id, byte[] buf){
		BookMsg.RecExamBegin rsp = new BookMsg.RecExamBegin(buf);
		List<QuestionData> listQuestion = new List<QuestionData>();
		// Questions are looked up in locally stored book data; any that cannot be found are logged
		// and dropped, so the exam may get fewer questions than the server sent.
		foreach(BookMsg.QuestionInfo info in rsp.listQuestion){
			QuestionData data = getQuestion((int)info.bookID, (int)info.questionID);
			if(data != null){
				listQuestion.Add(data);
			}else{
				DebugManager.instance.addWarining(info.questionID + " can't find in book: "+info.bookID);
			}
		}
		AnswerPanel.instance.startExam(examID, listQuestion, (int)rsp.leftTime);
		showPanel(false);
		SoundManager.instance.setEnable(false);
	}

	/// <summary>
	/// Linear search through every chapter of the book, returning the first question with a
	/// matching id, or null when the book has no local data or lacks the question.
	/// </summary>
	QuestionData getQuestion(int bookID, int questionID){
		BookData book = DataManager.instance.getBookData(bookID);
		if(book == null){
			return null;
		}
		for(int i=0; i< book.chapterData.Count; i++){
			foreach(QuestionData data in book.chapterData[i].questionData){
				if(data.questionID == questionID){
					return data;
				}
			}
		}
		return null;
	}

	public void showResult(int score){
		Global.curPanel = gameObject;
		window.SetActive(false);
		windowResult.SetActive(true);
		// A crown and the "100" art appear only for 100; the star appears for 80 and above.
		goCrown.SetActive(score == 100);
		spriteStar.gameObject.SetActive(score >= 80);
		go100.SetActive(score == 100);
		spriteScore1.gameObject.SetActive(score != 100);
		spriteScore2.gameObject.SetActive(score != 100);
		if(score == 100){
			spriteHead.spriteName = "100";
			spriteStar.spriteName = "90-100-星星";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "80-100-边框";
			labelBook.text = "不可思议，你是天才中的天才！";
		}else if(score >= 90){
			spriteHead.spriteName = "90-99";
			spriteStar.spriteName = "90-100-星星";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "80-100-边框";
			// Two-digit score art: 87 gives sprites "r8" and "r7". A score under 10, such as 5,
			// gives "r0" and "r5".
			spriteScore1.spriteName = "r"+score/10;
			spriteScore2.spriteName = "r"+score%10;
			labelBook.text = "太厉害了！离完美只差一步！期待你的下次表现！";
		}else if(score >= 80){
			spriteHead.spriteName = "80-89";
			spriteStar.spriteName = "80-89-星星";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "80-100-边框";
			spriteScore1.spriteName = "r"+score/10;
			spriteScore2.spriteName = "r"+score%10;
			labelBook.text = "干得漂亮！下次继续加油！";
		}else if(score >= 70){
			spriteHead.spriteName = "70-79";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "70-79-边框";
			spriteScore1.spriteName = "r"+score/10;
			spriteScore2.spriteName = "r"+score%10;
			labelBook.text = "优秀的孩子！下次继续加油！";
		}else if(score >= 60){
			spriteHead.spriteName = "60-65";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "60-65-边框";
			spriteScore1.spriteName = "r"+score/10;
			spriteScore2.spriteName = "r"+score%10;
			labelBook.text = "干得不错，下次继续加油！";
		}else{
			spriteHead.spriteName = "60分以下";
			spriteBorder1.spriteName = spriteBorder2.spriteName = "60分以下-边框";
			spriteScore1.spriteName = "r"+score/10;
			spriteScore2.spriteName = "r"+score%10;
			labelBook.text = "失败是成功的妈妈，期待你的下一次表现！";
		}
	}

	public void startQueryExam(){
		// The first call fires immediately, then every 900 seconds.
		InvokeRepeating("showNotify", 0, 900);
	}

	public void stopQueryExam(){
		// CancelInvoke with no argument stops every pending Invoke on this component, not just
		// showNotify.
		CancelInvoke();
	}

	void showNotify(){
		notify = true;
		reqExam();
	}
}
}
