/*
 * A matching-lines quiz that pairs three or four left rows with shuffled right rows. setQuestion
 * shuffles the pairs separately into each column and records in answer which right row holds each
 * left row's partner. Clicks reach clkCell, where a left click selects a row and a right click
 * draws that row's line and stores the pair in match. Once every row is paired, answerover
 * compares match with answer and reports through the delegate given to init, which must be set by
 * then. findNextAnswer flies an icon to center, then draws every correct line and reports success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BookGame
{
///////////////////////////////////
// 连线题组件
///////////////////////////////////

public class LineMatch : MonoBehaviour
{
	public UILabel[] leftCell;		// 左边的条目控件
	public UILabel[] rightCell;		// 右边的条目控件
	public LineRenderer[] line;		// 指向右边的连线
	public Transform[] rightPoint;	// 连线右侧坐标点
	public GameObject[] leftSelect;	// 选中效果
	public GameObject[] leftMatch;	// 已配对效果
	public GameObject[] rightMatch;	// 已配对效果
	public GameObject goGuide;		// 连线引导
	public GameObject center;		// 屏幕中央控件,答对时飞向这里

	/// <summary>
	/// -1 means no left row is selected, and clkCell branches on it.
	/// </summary>
	private int						selIndex = -1;								// 当前选中的左侧索引
	/// <summary>
	/// Key is a left row and value is the right row the player joined to it; a right row appears at
	/// most once as a value.
	/// </summary>
	private Dictionary<int,int>		match = new Dictionary<int,int>();			// 当前配对的结果
	/// <summary>
	/// Same key and value meaning as match, but holding the correct right row for each left row.
	/// </summary>
	private Dictionary<int,int>		answer = new Dictionary<int,int>();		// 标记的正确答案
	private bool					lineGuide = true;							// 连线引导情况
	private bool					has4 = true;								// 是否有第4项
	private AnswerDelegate			onAnswer;

	public void init(AnswerDelegate answer)
	{
		onAnswer = answer;
	}

	/// <summary>
	/// Both columns share one handler, which tells side and row apart by the clicked object's name.
	/// </summary>
	void Start()
	{
		foreach (var one in leftCell)
			UIEventListener.Get(one.gameObject).onClick = clkCell;
		foreach (var one in rightCell)
			UIEventListener.Get(one.gameObject).onClick = clkCell;
	}

	// 设置题目
	public void setQuestion(QuestionData question)
	{
		gameObject.SetActive(true);
		selIndex = -1;

		// A null or empty fourth answer string switches to three-row mode and hides the fourth row
		// in each column.
		if (question.answer[3] != null)
			has4 = question.answer[3].Length > 0;
		else
			has4 = false;
		leftCell[3].gameObject.SetActive(has4);
		rightCell[3].gameObject.SetActive(has4);

		// 随机选项
		var left = rndAnswer(has4);
		var right = rndAnswer(has4);
		// For example, left={2,0,1} and right={1,2,0}: pair 2 in left row 0 sits at right row 1,
		// so answer[0]=1.
		for (int m=0; m<left.Length; m++)
		{
			for (int n=0; n<right.Length; n++)
			{
				if (left[m] == right[n])
				{
					answer[m] = n;
					break;
				}
			}
		}

		// 设置选项条目
		if (has4)
		{
			// Each answer string splits on ">>" into left text [0] and right text [1]; one missing
			// half makes the [1] index throw.
			var explain = new string[][]{ question.answer[0].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries), 
										  question.answer[1].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries),
										  question.answer[2].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries), 
										  question.answer[3].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries) };
			leftCell[0].text = explain[left[0]][0];
			leftCell[1].text = explain[left[1]][0];
			leftCell[2].text = explain[left[2]][0];
			leftCell[3].text = explain[left[3]][0];
			rightCell[0].text = explain[right[0]][1];
			rightCell[1].text = explain[right[1]][1];
			rightCell[2].text = explain[right[2]][1];
			rightCell[3].text = explain[right[3]][1];
		}
		else
		{
			var explain = new string[][]{ question.answer[0].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries), 
										  question.answer[1].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries),
										  question.answer[2].Split(new string[]{">>"},StringSplitOptions.RemoveEmptyEntries) };
			leftCell[0].text = explain[left[0]][0];
			leftCell[1].text = explain[left[1]][0];
			leftCell[2].text = explain[left[2]][0];
			rightCell[0].text = explain[right[0]][1];
			rightCell[1].text = explain[right[1]][1];
			rightCell[2].text = explain[right[2]][1];
		}

		// Clears lines and highlights left over from the previous question.
		foreach (var one in line) one.enabled = false;
		foreach (var one in leftSelect) one.SetActive(false);
		foreach (var one in leftMatch) one.SetActive(false);
		foreach (var one in rightMatch) one.SetActive(false);
		match.Clear();

		selIndex = -1;

		// 连线引导
		if (PlayerPrefs.HasKey("lineGuide"))
			lineGuide = false;	// 之前已经配过线
		// Once the key exists the guide stays hidden for this and every later question.
		if (goGuide != null)
			goGuide.SetActive(lineGuide);
	}

	// 随机4个选项的顺序
	private int[] rndAnswer(bool has4)
	{
		// Each position m is swapped with a random position n in 0..count-1, and n==m leaves it in
		// place.
		if (has4)
		{
			int[] result = new int[]{0, 1, 2, 3};
			for (int m=0; m<4; m++)
			{
				int n = UnityEngine.Random.Range(0, 4);
				if (n != m)
				{
					int temp = result[n];
					result[n] = result[m];
					result[m] = temp;
				}
			}			
			return result;
		}
		else
		{
			int[] result = new int[]{0, 1, 2};
			for (int m=0; m<3; m++)
			{
				int n = UnityEngine.Random.Range(0, 3);
				if (n != m)
				{
					int temp = result[n];
					result[n] = result[m];
					result[m] = temp;
				}
			}			
			return result;
		}
	}

	// 点击左侧或者右侧的条目
	private void clkCell(GameObject go)
	{
		// Names must be a side letter then one digit, for example "L2" for left row 2; any first
		// letter other than "L" counts as the right column.
		var index = int.Parse(go.name.Substring(1,1));
		var left = (go.name.Substring(0,1) == "L");
		if (selIndex == -1)	// 之前没有选中
		{
			if (left)
			{
				selIndex = index;
				leftSelect[selIndex].SetActive(true);
				foreach (var one in match)	// 如果有旧的配对则灭掉
				{
					if (one.Key == selIndex)
					{
						leftMatch[one.Key].SetActive(false);
						rightMatch[one.Value].SetActive(false);
						line[one.Key].enabled = false;
						// The break right after Remove ends the foreach before it would enumerate
						// the changed dictionary.
						match.Remove(one.Key);
						break;
					}
				}

				// 指到右侧一个错误的条目
				if (lineGuide && goGuide != null)
					goGuide.transform.localPosition = new Vector3(500,0,0);
			}
			else
			{
				// With nothing selected, a right click only undoes the pair that used this right
				// row.
				foreach (var one in match)	// 如果有旧的配对则灭掉
				{
					if (one.Value == index)
					{
						leftMatch[one.Key].SetActive(false);
						rightMatch[one.Value].SetActive(false);
						line[one.Key].enabled = false;
						match.Remove(one.Key);
						break;
					}
				}
			}
		}
		else	// 之前有选中
		{
			if (left)
			{
				// A selected row that is already paired keeps its highlight when another left row
				// is picked.
				if (match.ContainsKey(selIndex) == false)
					leftSelect[selIndex].SetActive(false);
				selIndex = index;
				leftSelect[selIndex].SetActive(true);
				// Returning skips the completion check, since match has not changed.
				return;
			}
			else
			{
				// Gives the right row to the new left row by dropping its previous owner's line
				// and pair.
				foreach (var one in match)	// 如果之前有配对关系,清除掉
				{
					if (one.Value == index)
					{
						line[one.Key].enabled = false;
						match.Remove(one.Key);
						break;
					}
				}

				// 划出新的连线
				var lineNow = line[selIndex];
				lineNow.enabled = true;
				// The end point is the right point's offset from the line's own local position.
				lineNow.SetPosition(1, rightPoint[index].localPosition - lineNow.transform.localPosition);
				match[selIndex] = index;

				// 连线引导
				if (lineGuide && goGuide != null)
				{
					goGuide.SetActive(false);
					lineGuide = false;
					PlayerPrefs.SetInt("lineGuide", 1);
					PlayerPrefs.Save();
				}

				// Rebuilds every highlight from match, so the marks agree with the pairs after any
				// removal.
				selIndex = -1;
				foreach (var one in leftSelect) one.SetActive(false);
				foreach (var one in leftMatch) one.SetActive(false);
				foreach (var one in match.Keys) leftMatch[one].SetActive(true);
				foreach (var one in rightMatch) one.SetActive(false);
				foreach (var one in match.Values) rightMatch[one].SetActive(true);
			}
		}

		// This runs after any click that leaves every row paired, so pairing again while full
		// reports again.
		if (has4 && match.Count == 4)
		{
			answerover();
		}
		else if (!has4 && match.Count == 3)
		{
			answerover();
		}
	}

	// 判断是否回答正确
	private void answerover()
	{
		// Passes only if every stored pair equals answer for its left row.
		bool allMatch = true;
		foreach (var one in match)
		{
			if (answer[one.Key] != one.Value)
				allMatch = false;
		}
		if (allMatch)
		{
			onAnswer(true, String.Empty);
		}
		else
		{
			onAnswer(false, String.Empty);
		}
	}

	// 答对飞向中间
	public void findNextAnswer(ItemCell item, UISprite flyIcon)
	{
		// Turning off the collider blocks clicks during the 0.5 s flight, and the finish callback
		// turns it back on.
		item._collider.enabled = false;
		flyIcon.spriteName = item._icon.spriteName;
		flyIcon.transform.position = item._icon.transform.position;
		flyIcon.gameObject.SetActive(true);
		var tp = TweenPosition.Begin(flyIcon.gameObject, 0.5f, center.transform.position, true);
		tp.method = UITweener.Method.EaseOut;
		// The final true makes NGUI run this callback once and then remove it from onFinished.
		EventDelegate.Add(tp.onFinished, delegate{
			foreach (var one in leftMatch) one.SetActive(true);
			foreach (var one in rightMatch) one.SetActive(true);
			foreach (var one in answer)
			{
				var lineNow = line[one.Key];
				lineNow.enabled = true;
				lineNow.SetPosition(1, rightPoint[one.Value].localPosition - lineNow.transform.localPosition);
			}

			onAnswer(true, String.Empty);

			flyIcon.gameObject.SetActive(false);
			item._collider.enabled = true;
		}, true);
	}
}
}
