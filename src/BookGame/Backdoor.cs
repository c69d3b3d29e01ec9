/*
 * Opens a hidden console when the Backdoor button is tapped more than 10 times within a 3-second
 * window; OK passes the typed text to LoginPanel.checkBackdoor, then calls
 * Global.setRelease(true).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
	public class Backdoor : MonoBehaviour 
	{
		GameObject btnBackdoor;
		GameObject goConsole;
		UIInput inputConsole;
		GameObject btnOK;

		int clkCount = 0;

		void Awake()
		{
			btnBackdoor = transform.Find("Backdoor").gameObject;
			goConsole = transform.Find("Console").gameObject;
			inputConsole = transform.Find("Console/Input").GetComponent<UIInput>();
			btnOK = transform.Find("Console/OK").gameObject;
		}

		void Start()
		{
			// The first tap starts the window timer; taps are ignored while the console is
			// showing.
			UIEventListener.Get(btnBackdoor).onClick = delegate(GameObject go)
			{
                if (!goConsole.activeInHierarchy)
				{
					if (clkCount == 0)
					{
						StartCoroutine(checkClk());
					}

					clkCount++;
				}
				
			};

			UIEventListener.Get(btnOK).onClick = delegate(GameObject go)
			{
				LoginPanel.instance.checkBackdoor(inputConsole.value);
				Global.setRelease(true);
			};
		}

		/// <summary>
		/// After 3 seconds, 11 or more taps open the console; the count resets either way, so the
		/// next tap starts a new window.
		/// </summary>
		IEnumerator checkClk()
		{
			yield return new WaitForSeconds(3);

			if (clkCount > 10)
			{
				goConsole.SetActive(true);
			}

			clkCount = 0;
		}
	}
}
