/*
 * A single book tile in a book list. It shows a book's cover and name, plus a pass rate when set
 * through setSchoolPkBook. A click hands the book to a callback or, without one, opens
 * BooksPanel's description. setBook shows the cover at once when DataManager already has the book,
 * or downloads it first and fills it in from the callback. showBookData scales the cover into a
 * fixed box, and clear returns the tile to a default cover and hides it so it can be reused.
 */
using BookMsg;
using UnityEngine;

namespace BookGame
{
	public class SchoolPKBookCell : MonoBehaviour
	{
		// 课本封面
		protected UITexture textureCover;
		// 课本封面背景
		protected UISprite spriteCoverBg;
		// 书名
		protected UILabel labelName;
		// 通关率
		protected UILabel labelPass;
        // 防止双击，
		protected Collider _collider;
		private SchoolPKBookInfo bookInfo;
		// 文件夹名
		protected int bookID;
		private System.Action<SchoolPKBookInfo> onClkBook;

		void Awake ()
		{
			UIEventListener.Get (gameObject).onClick = (go) => {
				clkBook ();
			};

			textureCover = transform.Find ("Cover").GetComponent<UITexture> ();
			spriteCoverBg = textureCover.transform.GetChild (0).GetComponent<UISprite> ();
			labelName = transform.Find ("Name").GetComponent<UILabel> ();
            if (transform.Find("PassLabel"))
                labelPass = transform.Find("PassLabel").GetComponent<UILabel>();
			_collider = GetComponent<Collider> ();
		}

		/// <summary>
		/// Needs the PassLabel child, because labelPass is only looked up when that node exists and
		/// is used here without a check.
		/// </summary>
		public void setSchoolPkBook(SchoolPKBookInfo info, System.Action<SchoolPKBookInfo> clk = null)
		{
			setBook (info, clk);

			labelPass.gameObject.SetActive (true);
			labelPass.text = "阅读完成率:" + info.passRate + "%";
		}

        public void setBook(SchoolPKBookInfo info, System.Action<SchoolPKBookInfo> clk = null)
        {
            bookInfo = info;
            onClkBook = clk;
            gameObject.SetActive(true);

            textureCover.gameObject.SetActive(true);
            spriteCoverBg.gameObject.SetActive(true);
            labelName.gameObject.SetActive(true);

            bookID = (int)info.bookID;
            labelName.text = info.bookName;
            setTextPivot(labelName);

            // The collider is off while the cover loads, so the tile cannot be clicked twice.
            // showBookData turns it back on, even when no cover texture is found.
            if (_collider != null)
            {
                _collider.enabled = false;
            }

            BookData data = DataManager.instance.getBookData(bookID);
            if (data == null)
            {
                BookManager.instance.downloadBook(bookID, string.Empty,
                    () =>
                    {
                        showBookData();
                    }
                );
            }
            else
            {
                showBookData();
            }
        }

		/// <summary>
		/// Resets to the shared default cover at 186 by 249, with a background 35 wider and 24
		/// taller, then hides the tile.
		/// </summary>
		public void clear()
		{
			textureCover.mainTexture = BooksPanel.instance.texCover;
			textureCover.width = 186;
			textureCover.height = 249;
			spriteCoverBg.width = 221;
			spriteCoverBg.height = 273;

			gameObject.SetActive (false);
		}

		protected virtual void showBookData()
		{
			Texture tex = AssetManager.instance.getTexture (Global.getBookPath(bookID), "cover.jpg");
			if (tex == null) {
				if (_collider != null)
				{
					_collider.enabled = true;
				}
				return;
			}
			textureCover.mainTexture = tex;
			// Fits the cover into a 186 by 250 box while keeping its aspect, comparing
			// height/width with 250/186 without dividing. A 200x400 texture is taller (74400 >
			// 50000), so it gets height 250 and width 250*200/400 = 125. A 400x300 texture gets
			// width 186 and height 186*300/400 = 139 after integer division.
			if(tex.height*186>250*tex.width)
			{
				textureCover.height = 250;
				textureCover.width = 250*tex.width/tex.height;
			}
			else
			{
				textureCover.width = 186;
				textureCover.height = 186*tex.height/tex.width;
			}
			// The background frame stays 50 wider and 40 taller than the cover; for the 125x250
			// case that makes it 175x290.
			spriteCoverBg.width = textureCover.width+50;
			spriteCoverBg.height = textureCover.height+40;
			if (_collider != null)
			{
				_collider.enabled = true;
			}
		}

		public void clkBook()
		{
			if (onClkBook != null)
			{
				onClkBook (bookInfo);
			}
			else{
				BooksPanel.instance.showBookDesc(bookID, textureCover.mainTexture);
			}
		}

        /// <summary>
        /// Unlike the other overload, this one builds a SchoolPKBookInfo holding only the id and
        /// name. It does not touch the cover, background or collider before showing the book data.
        /// </summary>
        public void setBook(int bid, string bookName, System.Action<SchoolPKBookInfo> clk = null)
        {
            gameObject.SetActive(true);
            labelName.gameObject.SetActive(true);
            labelName.text = bookName;
            setTextPivot(labelName);
            onClkBook = clk;
            bookID = bid;
            bookInfo = new SchoolPKBookInfo();
            bookInfo.bookID = (uint)bid;
            bookInfo.bookName = bookName;
            BookData data = DataManager.instance.getBookData(bookID);
            if (data == null)
            {
                BookManager.instance.downloadBook(bookID, () =>
                    {
                        showBookData();
                    }
                );
            }
            else
            {
                showBookData();
            }
        }
        /// <summary>
        /// A printed height above one font size means the name wrapped onto more than one line. The
        /// label is then left-aligned and its Bg child moved to x 110; otherwise it is centred with
        /// Bg at the origin. The label needs a child named Bg.
        /// </summary>
        protected virtual void setTextPivot(UILabel nameLabel)
        {
            if (nameLabel == null)
            {
                return;
            }
            if (nameLabel.printedSize.y > nameLabel.finalFontSize)
            {
                nameLabel.pivot = UIWidget.Pivot.Left;
                nameLabel.transform.Find("Bg").transform.localPosition = new Vector3(110, 0, 0);
            }
            else
            {
                nameLabel.pivot = UIWidget.Pivot.Center;
                nameLabel.transform.Find("Bg").transform.localPosition = new Vector3(0, 0, 0);
            }
        }
	}
}
