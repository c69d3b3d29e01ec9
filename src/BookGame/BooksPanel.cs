/*
 * Runs the book library screen. It asks the game server for the book list, stores the reply in
 * library, filters it into tabBooks by the chosen tab, and pages that list across the fixed
 * bookCells array. Toggle handlers set tab and reset page to 1, then call refresh, which refilters
 * and fills the cells; the page buttons call refresh without refiltering. showBookDesc picks
 * selBook from searchBooks or tabBooks, and the answer and collect actions read it. A collect
 * reply flips selBook.collect and refreshes, so the collected tab stays current.
 */
using BookMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class BooksPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other panels reach this one through it.
        /// </summary>
        public static BooksPanel instance;

        private GameObject window;

        public BookCell[] bookCells;

        public Texture2D texCover;

        public GameObject btnLastPage;
        public GameObject btnNextPage;

        public UIToggle toggleHot;
        public UIToggle toggleCollect;
        public UIToggle toggleBookType1;
        public UIToggle toggleBookType2;
        public UIToggle toggleBookType3;
        public UIToggle toggleBookType4;
        public UIToggle toggleBookType5;
        public UIToggle toggleBookType6;

        public UIInput inputSearch;
        public GameObject btnSearch;

        public UILabel labelStar;
        public GameObject btnAccount;
        public GameObject btnBack;

        public GameObject windowBook;
        public UITexture textureCover;
        public UILabel labelBookName;
        public UILabel labelBookAuthor;
        public UILabel labelQuestionMaker1;
        public UILabel labelQuestionMaker2;
        public GameObject btnBookMask;
        public GameObject btnAnswer;
        public GameObject btnCollect;
        public UILabel labelCollect;
        public GameObject btnDesc;
        public GameObject windowDesc;
        public UILabel labelDesc;
        public BoxCollider boxDesc;
        public GameObject btnDescBack;

        public GameObject windowSearch;
        public UIGrid gridSearch;
        public GameObject prefabBookcell;

        /// <summary>
        /// Full list from the last book reply. recBook replaces it as a whole and clear empties it.
        /// </summary>
        public List<BookInfo> library = new List<BookInfo>();
        /// <summary>
        /// The current tab's subset of library, rebuilt by filter. Paging reuses it unchanged
        /// through refresh(false).
        /// </summary>
        private List<BookInfo> tabBooks = new List<BookInfo>();
        /// <summary>
        /// Holds books only while search results are open. showBookDesc checks whether it is empty
        /// to decide which list to look the clicked id up in.
        /// </summary>
        private List<BookInfo> searchBooks = new List<BookInfo>();
        private BookInfo selBook;
        /// <summary>
        /// Tab codes: 0 is every book, 1 is books with hot == 1, 2 is books with collect == 1, and
        /// 3 to 8 are books whose type equals tab minus 2.
        /// </summary>
        private int tab;

        /// <summary>
        /// 1-based page number within tabBooks.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Set when open has to request the list first, so that recBook reopens the panel once the
        /// data arrives.
        /// </summary>
        private bool openOnBook;
		public GameObject goToggleNormal;
		public GameObject goToggleSpecial;

		public UIToggle toggleLibrary;
		public UIToggle toggleBookshelf;

		private void Awake()
        {
            instance = this;

            // showPanel only toggles this child, so the component's own GameObject stays active
            // whether the panel is shown or hidden.
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnAccount).onClick = (go) =>
            {
                AccountPanel.instance.showPanel(true);
            };
            UIEventListener.Get(btnBack).onClick = (go) =>
            {
                clkBack();
            };


            UIEventListener.Get(btnBookMask).onClick = (go) =>
            {
                // Passing bookID 0 hides windowBook and clears the cover texture.
                showBookDesc(0, null);
            };
            UIEventListener.Get(btnAnswer).onClick = (go) =>
            {
                clkAnswer();
            };
            UIEventListener.Get(btnCollect).onClick = (go) =>
            {
                clkCollect();
            };


            UIEventListener.Get(btnLastPage).onClick = (go) =>
            {
                clkLastPage();
            };
            UIEventListener.Get(btnNextPage).onClick = (go) =>
            {
                clkNextPage();
            };

            // Each toggle reacts only when it turns on, so the change event of the toggle being
            // turned off does nothing. page goes back to 1 because the new list may be shorter.
            EventDelegate.Add(toggleHot.onChange, () =>
            {
                if (toggleHot.value)
                {
                    tab = 1;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleCollect.onChange, () =>
            {
                if (toggleCollect.value)
                {
                    tab = 2;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType1.onChange, () =>
            {
                if (toggleBookType1.value)
                {
                    tab = 3;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType2.onChange, () =>
            {
                if (toggleBookType2.value)
                {
                    tab = 4;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType3.onChange, () =>
            {
                if (toggleBookType3.value)
                {
                    tab = 5;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType4.onChange, () =>
            {
                if (toggleBookType4.value)
                {
                    tab = 6;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType5.onChange, () =>
            {
                if (toggleBookType5.value)
                {
                    tab = 7;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleBookType6.onChange, () =>
            {
                if (toggleBookType6.value)
                {
                    tab = 8;
                    page = 1;
                    refresh();
                }
            });


            UIEventListener.Get(btnDesc).onClick = (go) =>
            {
                windowDesc.SetActive(true);
            };
            UIEventListener.Get(btnDescBack).onClick = (go) =>
            {
                windowDesc.SetActive(false);
            };
            UIEventListener.Get(btnSearch).onClick = (go) =>
            {
                clkSearch();
            };
            // Clearing searchBooks here makes later showBookDesc calls look in tabBooks again.
            UIEventListener.Get(windowSearch.transform.Find("Mask").gameObject).onClick = (go) =>
            {
                windowSearch.SetActive(false);
                searchBooks.Clear();
            };
			EventDelegate.Add(toggleLibrary.onChange, () =>
			{
				if (toggleLibrary.value)
				{
					tab = 0;
					page = 1;
					refresh();
				}
			});

			EventDelegate.Add(toggleBookshelf.onChange, () =>
			{
				if (toggleBookshelf.value)
				{
					// Uses the same tab code as toggleCollect, so the bookshelf shows collected
					// books.
					tab = 2;
					page = 1;
					refresh();
				}
			});
			// Registers the reply handlers for the book list and for collect actions under these
			// message ids.
			MessageManager.register(22200, recBook);
            MessageManager.register(22201, recCollectBook);
        }

		public void showPanel(bool bShow)
        {
            window.SetActive(bShow);

            if (bShow)
            {
				setToggles();

                // Records this panel as the current one in Global.curPanel.
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);

                windowBook.SetActive(false);
                windowDesc.SetActive(false);

                labelStar.text = Global.userData.star.ToString();
            }
            else
            {
                // Hiding the panel clears the search text.
                inputSearch.value = string.Empty;
            }
        }
        /// <summary>
        /// Labels the toggles in order from bookTypeList and only reads each entry's name. The list
        /// has seven entries for eight toggles, so the last toggle is deactivated.
        /// </summary>
        private void setToggles()
        {
			int fontSize = 50;
			List<bookType> bookTypeList = new List<bookType>()
			{
				new bookType("推荐",1),
				new bookType("收藏",2),
				new bookType("文学",3),
				new bookType("绘本/漫画",4),
				new bookType("国学",5),
				new bookType("故事",6),
				new bookType("百科",6),
			};
			// For schools listed in Global.chgPanelSchList, only the first label differs.
			if(Global.chgPanelSchList.Contains(Global.userData.schoolID))
			{
				bookTypeList = new List<bookType>()
			{
				new bookType("比赛",1),
				new bookType("收藏",2),
				new bookType("文学",3),
				new bookType("绘本/漫画",4),
				new bookType("国学",5),
				new bookType("故事",6),
				new bookType("百科",6),
			};
			}
			// 设置 toggle 中的文字大小
			UIToggle[] toggles = new UIToggle[]  { toggleHot, toggleCollect, toggleBookType1, toggleBookType2
				, toggleBookType3, toggleBookType4, toggleBookType5, toggleBookType6  };
			for(int i=0;i<toggles.Length;i++)
			{
				if (i < bookTypeList.Count)
				{
					UISprite spriteFg = toggles[i].transform.Find("Foreground").GetComponent<UISprite>();
					UISprite spriteBg = toggles[i].transform.Find("Background").GetComponent<UISprite>();
					UILabel labelFg = spriteFg.transform.Find("Label").GetComponent<UILabel>();
					UILabel labelBg = spriteBg.transform.Find("Label").GetComponent<UILabel>();
					// Foreground and background labels get the same text, so the toggle reads the
					// same whether it is selected or not.
					labelBg.text = labelFg.text = bookTypeList[i].name;   //修改文字内容

					labelFg.fontSize = fontSize;
					labelBg.fontSize = fontSize;
				}
				else toggles[i].gameObject.SetActive(false);
			}
        }
        /// <summary>
        /// With an empty library, this only sends a request and leaves showing the panel to
        /// recBook. Otherwise it swaps out the main panel and lands on the hot tab.
        /// </summary>
        public void open()
        {
            page = 1;
            if (library.Count == 0)
            {
                openOnBook = true;
            	reqBook();
			}
            else
            {
                MainPanel.instance.showPanel(false);
                showPanel(true);
                // Assigning true to a toggle that is already on does not change its value, so
                // refresh is called directly here in that case.
                if (toggleHot.value)
                {
                    refresh();
                }
                toggleHot.value = true;
            }
			// Runs on both branches, so the visible toggle group always follows
			// Global.specialflag.
			if (Global.specialflag == 1)
			{
				goToggleNormal.SetActive(false);
				goToggleSpecial.SetActive(true);
			}
			else
			{
				goToggleNormal.SetActive(true);
				goToggleSpecial.SetActive(false);
			}
		}
        public void reqBook()
        {
            ReqBook msg = new ReqBook();
            msg.userID = (uint)Global.userData.userID;
            msg.schoolID = (uint)Global.userData.schoolID;
            msg.gradeID = (uint)Global.userData.gradeID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }
        private void recBook(int id, byte[] data)
        {
            RecBook msg = new RecBook(data);
            // Copies msg.listBook into a new list rather than keeping the message's collection.
            library = new List<BookInfo>(msg.listBook);
            if (openOnBook)
            {
                openOnBook = false;
                // Reopens only when books arrived, because open with an empty library would send
                // another request.
                if (library.Count > 0) open();
            }
		}
		
		private void refresh(bool refilter = true)
        {
            // Frees assets that are no longer referenced each time the page contents are rebuilt.
            Resources.UnloadUnusedAssets();
            if (refilter)
            {
                filter();
            }
            int count = bookCells.Length;
            for (int i = 0; i < count; i++)
            {
                bookCells[i].clear();
                // With 6 cells on page 3, slot 0 shows tabBooks[12]. Slots past the end of the
                // list stay cleared.
                int index = (page - 1) * count + i;
                if (tabBooks.Count > index)
                {
                    bookCells[i].setBook(tabBooks[index]);
                }
            }
            // Each page button is shown only when it leads somewhere: with 6 cells, page 2 and 13
            // books, 12 < 13 keeps next visible, and page 3 hides it.
            btnLastPage.SetActive(page > 1);
            btnNextPage.SetActive(page * count < tabBooks.Count);
        }

        private void filter()
        {
            tabBooks.Clear();
            if (tab == 1)
            {
                foreach (BookInfo book in library)
                {
                    if (book.hot == 1)
                    {
                        tabBooks.Add(book);
                    }
                }
                // Orders by recommend descending, then od ascending. For example, recommend 5
                // comes before 3, and with equal recommend, od 1 comes before od 2.
                tabBooks.Sort((x, y) =>
                {
                    if (y.recommend > x.recommend) return 1;
                    if (y.recommend < x.recommend) return -1;
                    if (y.recommend == x.recommend && y.od < x.od) return 1;
                    if (y.recommend == x.recommend && y.od > x.od) return -1;
                    return 0;
                });
            }
            else if (tab == 2)
            {
                foreach (BookInfo book in library)
                {
                    if (book.collect == 1)
                    {
                        tabBooks.Add(book);
                    }
                }
                tabBooks.Sort((x, y) =>
                {
                    if (y.recommend > x.recommend) return 1;
                    if (y.recommend < x.recommend) return -1;
                    if (y.recommend == x.recommend && y.od < x.od) return 1;
                    if (y.recommend == x.recommend && y.od > x.od) return -1;
                    return 0;
                });
			}
			else if (tab > 0)
            {
                // Type tabs are not sorted and keep the library order.
                foreach (BookInfo book in library)
                {
                    if (book.type == tab - 2)
                    {
                        tabBooks.Add(book);
                    }
                }
            }
			else if (tab == 0)
			{
					foreach (BookInfo book in library)
					{
						tabBooks.Add(book);
					}
			}
		}

		/// <summary>
		/// Has no bounds check of its own; it relies on refresh hiding the button on page 1.
		/// </summary>
		private void clkLastPage()
        {
            page--;
            refresh(false);
        }

        private void clkNextPage()
        {
            page++;
            refresh(false);
        }

        /// <summary>
        /// Resets the loaded state and clears the per-chapter data of every book held in
        /// DataManager.
        /// </summary>
        public void clear()
        {
            openOnBook = false;
            library.Clear();
            tabBooks.Clear();
            foreach (BookData bookData in DataManager.instance.bookData.Values)
            {
                foreach (ChapterData chapterData in bookData.chapterData)
                {
                    chapterData.clear();
                }
            }
        }

        /// <summary>
        /// A bookID of 0 or less only closes the detail window. Otherwise the book is looked up in
        /// search results if any are open, which closes them, and else in the current tab. A
        /// download starts when local data is missing or its updateTime differs from the server's,
        /// and the details are shown only if local data already exists.
        /// </summary>
        public void showBookDesc(int bookID, Texture tx)
        {
            windowBook.SetActive(bookID > 0);
            textureCover.mainTexture = tx;
            if (bookID > 0)
            {
                if (searchBooks.Count > 0)
                {
                    foreach (BookInfo book in searchBooks)
                    {
                        if (book.bookID == bookID)
                        {
                            selBook = book;
                            break;
                        }
                    }
                    windowSearch.SetActive(false);
                    searchBooks.Clear();
                }
                else
                {


                    foreach (BookInfo book in tabBooks)
                    {
                        if (book.bookID == bookID)
                        {
                            selBook = book;
                            break;
                        }
                    }


                }

                BookData bookData = DataManager.instance.getBookData(bookID);
                if (bookData == null || selBook.updateTime != bookData.updateTime)
                {
                    BookManager.instance.downloadBook(bookID, selBook.updateTime, null, null); 
                }
                if (bookData == null)
                {
                    windowBook.SetActive(false);
                    return;
                }

                labelBookName.text = bookData.bookName;
                labelBookAuthor.text = bookData.author;
                labelQuestionMaker1.text = bookData.questionMaker != null && bookData.questionMaker.Length > 0 ? bookData.questionMaker[0] : string.Empty;
                labelQuestionMaker2.text = bookData.questionMaker != null && bookData.questionMaker.Length > 1 ? bookData.questionMaker[1] : string.Empty;

                // Two full-width spaces indent the first line of the description.
                labelDesc.text = "　　" + bookData.desc;
				// The button text follows the current collect flag.
				labelCollect.text = selBook.collect == 1 ? "取消收藏" : "收藏";

                // The collider tracks the label height and is centered half that height downward
                // from the top. For example, a height of 300 gives a center y of -150 and a size
                // of 900 by 300.
                boxDesc.center = new Vector3(450, -labelDesc.localSize.y / 2, 0);
                boxDesc.size = new Vector3(900, labelDesc.localSize.y, 1);

                textureCover.width = 186;
                // The width is fixed at 186 and the height keeps the aspect ratio in integer math:
                // a 200 by 300 texture gives 186 * 300 / 200 = 279.
                textureCover.height = 186 * tx.height / tx.width;
            }
        }

        private void clkBack()
        {
            showPanel(false);
            MainPanel.instance.showPanel(true);
        }

        private void clkAnswer()
        {
            // Closes the detail window before handing selBook's id to ChapterPanel.
            showBookDesc(0, null);
			ChapterPanel.instance.open((int)selBook.bookID);
        }

        private void clkCollect()
        {
            ReqCollectBook msg = new ReqCollectBook();
            msg.userID = (uint)Global.userData.userID;
            msg.bookID = selBook.bookID;
            // An action of -1 removes the collect mark and 1 adds it, depending on the current
            // flag.
            msg.action = selBook.collect == 1 ? (sbyte)(-1) : (sbyte)1;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }
        private void recCollectBook(int id, byte[] data)
        {
            RecCollectBook msg = new RecCollectBook(data);
            // Only a result of 1 changes state. On success the flag flips and refresh refilters,
            // so the collected tab gains or drops the book.
            if (msg.result == 1)
            {
                if (selBook.collect == 1)
                {
                    selBook.collect = 0;
                    ConfirmPanel.instance.show("取消收藏成功", 1);
                }
                else
                {
                    selBook.collect = 1;
                    ConfirmPanel.instance.show("收藏成功", 1);
                }
                windowBook.SetActive(false);
                refresh();
            }
        }

        private void clkSearch()
        {
            // An empty query does nothing.
            if (inputSearch.value.Length == 0) return;
            foreach (BookInfo book in library)
            {
                // Case-sensitive substring match on the book name.
                if (book.bookName.Contains(inputSearch.value))
                {
                    searchBooks.Add(book);
                }
            }
            if (searchBooks.Count == 0)
            {
                ConfirmPanel.instance.show("未找到匹配图书", 1, () =>
                {
                    inputSearch.value = string.Empty;
                });
                return;
            }
            windowSearch.SetActive(true);
            List<Transform> list = gridSearch.GetChildList();
            // Removes the previous result cells before adding the new ones.
            foreach (Transform child in list)
            {
                GameObject.Destroy(child.gameObject);
            }
            foreach (BookInfo book in searchBooks)
            {
                GameObject go = NGUITools.AddChild(gridSearch.gameObject, prefabBookcell);
                BookCell cell = go.GetComponent<BookCell>();
                cell.setBook(book);
            }
            // Repositions the grid and resets the parent scroll view so the new results start from
            // the top.
            gridSearch.repositionNow = true;
            gridSearch.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

		/// <summary>
		/// Pairs a toggle label with a number. setToggles reads only name.
		/// </summary>
		private struct bookType
		{
			public bookType(string typeName, int typeNum)
			{
				this.name = typeName;
				this.type = typeNum;
			}
			public string name;
			public int type;
		}
	}
}
