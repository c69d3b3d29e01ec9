/*
 * Shows a signed score change on this object's UILabel and animates its scale with iTween.
 * Positive numbers get a "+" and a cyan bottom gradient, while zero and negatives get a magenta
 * one. The first overload gives a single scale pulse, and the second also sets an attached
 * TweenPosition toward the local origin and pulses without end.
 */
using UnityEngine;

namespace BookGame
{
///////////////////////////////////
// 加减分的特效
///////////////////////////////////

public class NumberFX : MonoBehaviour
{

	public void setNumber(int num)
	{
		UILabel label = GetComponent<UILabel>();
		// Zero falls to the else branch and shows as "0" with the negative colour.
		if (num > 0)
		{
			label.text = "+" + num.ToString();
			label.gradientBottom = new Color(0.2f,1,1);
		}
		else
		{
			label.text = num.ToString();
			label.gradientBottom = new Color(1,0.2f,1);
		}

		// Grows to 3x in 0.1 s, then a second tween with a 0.1 s delay scales it back to 1.
		iTween.ScaleTo(gameObject, new Vector3(3,3,3), 0.1f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale",Vector3.one, "delay",0.1f));
	}

	public void setNumber(int num, Vector3 from)
	{
		UILabel label = GetComponent<UILabel>();
		if (num > 0)
		{
			label.text = "+" + num.ToString();
			label.gradientBottom = new Color(0.2f,1,1);
		}
		else
		{
			label.text = num.ToString();
			label.gradientBottom = new Color(1,0.2f,1);
		}

		// A TweenPosition component must exist here; only its ends are set.
		var tp = GetComponent<TweenPosition>();
		tp.from = from;
		tp.to = Vector3.zero;

		// pingPong repeats the swing between the current scale and 5x every 0.5 s until stopped.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(5,5,5), 
												"time",0.5f,
												"easetype",iTween.EaseType.easeOutCubic,
												"looptype","pingPong"));
	}
}
}
