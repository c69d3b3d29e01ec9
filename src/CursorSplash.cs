/*
 * Blinks the attached sprite while enabled, flipping its alpha between 0 and 1 each second;
 * disabling stops it.
 */
using UnityEngine;
using System.Collections;

public class CursorSplash : MonoBehaviour {

	private UISprite sprite;
	private bool show;

	void Awake () {
		sprite = GetComponent<UISprite>();
	}

	void OnEnable()
	{
		StartCoroutine("splash");
	}

	void OnDisable()
	{
		StopCoroutine("splash");
	}

	IEnumerator splash()
	{
		while (true) 
		{
			yield return new WaitForSeconds(1);
			if (show)
				sprite.alpha = 1;
			else
				sprite.alpha = 0;
			show = !show;
		}
	}
}
