/*
 * Enforces a play-time limit: begin sets the remaining seconds, Update counts them down every
 * frame, and check, run every 5 seconds, waits for zero outside the Answer state before prompting
 * logout; clear stops it.
 */
using UnityEngine;

namespace BookGame
{
    public class AntiAddiction : MonoBehaviour
	{
		public static AntiAddiction instance;

		static System.Action ok;

		float leftTime = 0;

		void Awake()
		{
			instance = this;
		}

		public void begin(float time)
		{
			leftTime = time;

			if (!IsInvoking("check"))
			{
				InvokeRepeating("check", 5, 5);
			}
		}

		void check()
		{
			if (Global.gameState == GameState.Answer)
			{
				return;
			}

			if (leftTime > 0)
			{
				return;
			}

			// With antiAddiction at 7200, for example, 7200 / 360 / 10f shows 2; polling then
			// stops, so the prompt appears once.
			ConfirmPanel.instance.show("今天累计在线时间已经超过" + (Global.gameData.antiAddiction / 360 / 10f) + "小时，请赶快去休息，明天再来！", 1, delegate() 
			{
				LoginPanel.instance.reqLogout();
			});

			CancelInvoke("check");
		}

		void Update()
		{
			if (leftTime > 0)
			{
				leftTime -= Time.deltaTime;
			}
		}	

		public void clear()
		{
			leftTime = 0;

			if (IsInvoking("check"))
			{
				CancelInvoke("check");
			}
		}
	}
}
