/*
 * Shows one book on a shelf: cover, name, and a recommendation badge. setBook takes either a
 * server BookInfo or a bare id and name, downloads the book data if it is missing, and then
 * showBookData loads and fits the cover. The BookInfo overload turns the collider off until a
 * cover has been shown. A click goes to the callback given to setBook, or else opens the book
 * description in BooksPanel. clear puts back the default cover sizes and hides the cell.
 */
using UnityEngine;

namespace BookGame
{	
	//一本书
	public class BookCell : MonoBehaviour
	{
		protected UITexture textureCover;
		protected UISprite spriteCoverBg;
		protected UILabel labelName;
		protected UISprite spriteRecommend;
		protected Collider _collider;
		
		private BookMsg.BookInfo bookInfo;
		protected int bookID;
		private System.Action<BookMsg.BookInfo> onClkBook;
		
		/// <summary>
		/// The children "Cover" (with a UISprite as its first child), "Name" and "Recommend" must
		/// exist, as these lookups do not check for null.
		/// </summary>
		void Awake()
		{			
			UIEventListener.Get(gameObject).onClick = delegate(GameObject go) {
				clkBook();
			};
			
			textureCover = transform.Find("Cover").GetComponent<UITexture>();
			spriteCoverBg = textureCover.transform.GetChild(0).GetComponent<UISprite>();
			labelName = transform.Find("Name").GetComponent<UILabel>();
			spriteRecommend = transform.Find("Recommend").GetComponent<UISprite>();
			_collider = GetComponent<Collider>();
		}

		public void setBook(BookMsg.BookInfo info, System.Action<BookMsg.BookInfo> clk = null)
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
            // The badge is shown only when recommend > 0. For schoolType 1 it uses one generic
            // sprite; otherwise a value of 2 picks the principal sprite and any other positive
            // value picks the teacher sprite.
            spriteRecommend.gameObject.SetActive(info.recommend > 0);
            if (info.recommend > 0)
            {
                if (Global.userData.schoolType == 1)
                {
                    spriteRecommend.spriteName = "推荐";
                }
                else
                {
                    spriteRecommend.spriteName = info.recommend == 2 ? "校长推荐" : "老师推荐";
                }
            }
            if (_collider != null)
			{
				// Clicks are blocked until showBookData has placed a cover.
				_collider.enabled = false;
			}

            // Schools in chgPanelSchList never show the badge, whatever recommend holds.
            if(Global.chgPanelSchList.Contains(Global.userData.schoolID))
            {
                spriteRecommend.gameObject.SetActive(false);
            }
		
			// Data that is missing locally is downloaded with the book's update time, and
			// showBookData runs as the completion callback.
			if (!DataManager.instance.checkBookData(bookID))
			{
				BookManager.instance.downloadBook(bookID, info.updateTime, showBookData);
			}
			else
			{
				showBookData();
			}
		}
		
		public void clear()
		{
			// Restores the default cover texture and the same 186-wide frame that showBookData
			// fits into.
			textureCover.mainTexture = BooksPanel.instance.texCover;
			textureCover.width = 186;
			textureCover.height = 249;
			spriteCoverBg.width = 221;
			spriteCoverBg.height = 273;
            gameObject.SetActive(false);
		}

		protected virtual void showBookData()
		{
			Texture tex = AssetManager.instance.getTexture(Global.getBookPath(bookID), "cover.jpg");
			
			if (tex == null)
			{
				// With no cover texture the collider stays disabled, so a BookInfo-based cell
				// cannot be clicked.
				return;
			}
			
			textureCover.mainTexture = tex;
			
			// Fits the cover into a 186 by 250 box while keeping its aspect ratio, comparing the
			// ratios by cross-multiplying. A 400x800 image gives 148800 > 100000, so height is 250
			// and width is 125. A 600x600 image gives width 186 and height 186. Integer division
			// rounds the sizes down.
			if (tex.height*186 > 250*tex.width)
			{
				textureCover.height = 250;
				textureCover.width = 250*tex.width/tex.height;
			}
			else
			{
				textureCover.width = 186;
				textureCover.height = 186*tex.height/tex.width;
			}
			// The background frame is 50 wider and 40 taller than the fitted cover.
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
                onClkBook(bookInfo);
            }
            else
            {
                BooksPanel.instance.showBookDesc(bookID, textureCover.mainTexture);
            }
        }
		
		public void setBook(int bid, string bookName, System.Action<BookMsg.BookInfo> clk = null)
        {
			gameObject.SetActive(true);
			labelName.gameObject.SetActive(true);
			labelName.text = bookName;
			setTextPivot(labelName);
			onClkBook = clk;
			// A minimal BookInfo carrying only id and name is built so the click callback still
			// receives an object. This overload leaves the collider and the badge's shown state as
			// they were, except for the school list check.
			bookInfo = new BookMsg.BookInfo() { bookID = (uint)bid, bookName = bookName };
			
			bookID = bid;

            if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
            {
                spriteRecommend.gameObject.SetActive(false);
            }

			BookData info = DataManager.instance.getBookData(bookID);
			if (info == null)
			{
                BookManager.instance.downloadBook(bookID, showBookData);
			}
			else
			{
                showBookData();
			}
		}

        /// <summary>
        /// printedSize.y larger than the font size means the name has wrapped onto more than one
        /// line. The label is then left-aligned and its "Bg" child moved to x 110; otherwise the
        /// label is centered with Bg at the origin.
        /// </summary>
        protected virtual void setTextPivot(UILabel nameLabel)
        {
            if(nameLabel == null)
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
