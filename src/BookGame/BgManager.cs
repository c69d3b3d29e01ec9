/*
 * Swaps the background of the UITexture on this object among five inspector-assigned images, one
 * per BgTex screen, reached through the static instance set in Awake.
 */
using UnityEngine;

namespace BookGame
{
	public class BgManager : MonoBehaviour 
	{
		public static BgManager instance;

		public enum BgTex
		{
			Login = 0,
			Main = 1,
			Book = 2,
			Answer = 3,
			Pvp = 4,
		}

		UITexture textureBg;

		public Texture2D texLogin;
		public Texture2D texMain;
		public Texture2D texBook;
		public Texture2D texAnswer;
		public Texture2D texPvp;

		void Awake()
		{
			instance = this;
			textureBg = GetComponent<UITexture>();
		}

		void Start()
		{
		}

		public void show(BgTex tex)
		{
			// Re-enabling first means show also restores a hidden background; any value outside
			// the enum falls back to texBook.
			textureBg.enabled = true;

			switch (tex)
			{
				case BgTex.Login:
					textureBg.mainTexture = texLogin;
					break;

				case BgTex.Main:
					textureBg.mainTexture = texMain;
					break;
				
				case BgTex.Book:
					textureBg.mainTexture = texBook;
					break;

				case BgTex.Answer:
					textureBg.mainTexture = texAnswer;
					break;

				case BgTex.Pvp:
					textureBg.mainTexture = texPvp;

					break;
				default:
					textureBg.mainTexture = texBook;
					break;
			}

		}
	}
}
