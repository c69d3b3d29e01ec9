/*
 * Static game data: the downloaded books with their chapters and questions, and the item and title
 * tables that ship with the game (Data/item.xml, Data/title.xml beside the game's assembly).
 * Books are parsed on the download threads, so the book table is written and read there under its lock.
 *
 * Book files (UTF-8 XML, downloaded by BookManager into Global.getBookPath(id)):
 *
 * book.xml
 *   <book id="101" name="小王子" author="作者" type="1" recommend="0" hardRate="1.0" baseMoney="10" lock="0">
 *     <maker>出题人1</maker><maker>出题人2</maker>      questionMaker[], in order
 *     <desc>简介</desc>
 *     <chapter id="1" name="第一章"/>                  chapterData, in order
 *   </book>
 *   id, name, author and at least one chapter are needed (BookData.checkData); the other
 *   attributes default to 0. updateTime is not in the file (it comes from the book list).
 *
 * question.xml
 *   <questions book="101">
 *     <q id="1001" chapter="1" type="2" classify="0" right="2" picture="p1.jpg" expOnly="0" order="0">
 *       <text>题目</text>
 *       <a>答案1</a><a>答案2</a><a>答案3</a><a>答案4</a>  answer[0..3], up to 4
 *     </q>
 *   </questions>
 *   id: questionID (unique in the book); chapter: a chapter id of book.xml; type: 1 crossword,
 *   2 choice, 3 true/false, 4 picture, 5 line match; classify: 0 remember, 1 understand;
 *   right: rightAnswer, 1-based; picture: a file name in the book folder (type 4);
 *   expOnly / order: isExpOnly / isNeedOrder (0/1).
 *   Per type: 1 - answer[right-1] is the word to tap, the other answers give distractors;
 *   2 - 3 or 4 answers; 3 and 4 - 2 answers; 5 - 3 or 4 answers "left>>right", right unused.
 *   A chapter quiz draws 10 questions, so each chapter needs at least 10.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace BookGame
{
    public class DataManager : MonoBehaviour
    {
        public static DataManager instance;

        public Dictionary<int, BookData> bookData = new Dictionary<int, BookData>();
        public List<TitleData> titleData = new List<TitleData>();
        Dictionary<int, ItemData> itemData = new Dictionary<int, ItemData>();

        // 纵横题补足九宫格用的常用字
        const string randomWords = "的一是在不了有和人这中大为上个国我以要他时来用们生到作地于出就分对成会可主发年动同工也能下过子说产种面而方后多定行学法所民得经十三之进着等部度家电力里如水化高自二理起小物现实加量都两体制机当使点从业本去把性好应开它合还因由其些然前外天政四日那社义事平形相全表间样与关各重新线内数正心反你明看原又么利比或但质气第向道命此变条只没结解问意建月公无系军很情者最立代想已通并提直题党程展五果料象员革位入常文总次品式活设及管特件长求老头基资边流路级少图山统接知较将组见计别她手角期根论运农指几九区强放决西被干做必战先回则任取据处理府研";

        void Awake()
        {
            instance = this;
            loadTables(Path.Combine(AppContext.BaseDirectory, "Data"));
        }

        // 道具表和称号表
        void loadTables(string dir)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "item.xml"));
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("item"))
            {
                ItemData item = new ItemData();
                item.itemID = getInt(e, "id");
                item.type = getInt(e, "type");
                item.name = e.GetAttribute("name");
                item.desc = e.GetAttribute("desc");
                item.icon = e.GetAttribute("icon");
                item.price = getInt(e, "price");
                item.max = getInt(e, "max");
                item.title = getInt(e, "title");
                itemData[item.itemID] = item;
            }

            doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "title.xml"));
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("title"))
            {
                TitleData title = new TitleData();
                title.titleID = getInt(e, "id");
                title.name = e.GetAttribute("name");
                title.star = getInt(e, "star");
                titleData.Add(title);
            }
            titleData.Sort((a, b) => a.star.CompareTo(b.star));
        }

        static int getInt(XmlElement e, string name)
        {
            string value = e.GetAttribute(name);
            return value.Length == 0 ? 0 : int.Parse(value);
        }

        static string getText(XmlElement e, string name)
        {
            XmlElement child = e[name];
            return child == null ? string.Empty : child.InnerText;
        }

        // 解析book.xml
        public void loadBook(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;

            int bookID = getInt(root, "id");
            BookData book;
            bool found;
            lock (bookData)
            {
                found = bookData.TryGetValue(bookID, out book);
            }
            if (!found)
            {
                book = new BookData();
                book.bookID = bookID;
            }
            book.bookName = root.GetAttribute("name");
            book.author = root.GetAttribute("author");
            book.type = getInt(root, "type");
            book.recommend = getInt(root, "recommend");
            string hardRate = root.GetAttribute("hardRate");
            book.hardRate = hardRate.Length == 0 ? 0f : float.Parse(hardRate, System.Globalization.CultureInfo.InvariantCulture);
            book.baseMoney = getInt(root, "baseMoney");
            book.isLock = getInt(root, "lock") == 1;
            book.desc = getText(root, "desc");

            List<string> makers = new List<string>();
            foreach (XmlElement e in root.GetElementsByTagName("maker"))
            {
                makers.Add(e.InnerText);
            }
            book.questionMaker = makers.ToArray();

            List<ChapterData> chapters = new List<ChapterData>();
            foreach (XmlElement e in root.GetElementsByTagName("chapter"))
            {
                ChapterData chapter = new ChapterData();
                chapter.chapterID = getInt(e, "id");
                chapter.chapterName = e.GetAttribute("name");
                chapter.clear();
                chapters.Add(chapter);
            }
            book.chapterData = chapters;

            lock (bookData)
            {
                bookData[bookID] = book;
            }
        }

        // 解析question.xml, 返回要下载的图片
        public List<string> loadQuestion(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;

            int bookID = getInt(root, "book");
            BookData book;
            lock (bookData)
            {
                book = bookData[bookID];
            }
            foreach (ChapterData chapter in book.chapterData)
            {
                chapter.questionData.Clear();
            }

            List<string> pictures = new List<string>();
            foreach (XmlElement e in root.GetElementsByTagName("q"))
            {
                QuestionData question = new QuestionData();
                question.bookID = bookID;
                question.chapterID = getInt(e, "chapter");
                question.questionID = getInt(e, "id");
                question.type = getInt(e, "type");
                question.classify = getInt(e, "classify");
                question.isExpOnly = getInt(e, "expOnly") == 1;
                question.isNeedOrder = getInt(e, "order") == 1;
                question.rightAnswer = getInt(e, "right");
                question.question = getText(e, "text");

                int i = 0;
                foreach (XmlElement a in e.GetElementsByTagName("a"))
                {
                    if (i < question.answer.Length)
                    {
                        question.answer[i++] = a.InnerText;
                    }
                }

                string picture = e.GetAttribute("picture");
                if (picture.Length > 0)
                {
                    question.picture = picture;
                    if (!pictures.Contains(picture))
                    {
                        pictures.Add(picture);
                    }
                }

                ChapterData chapterData = book.chapterData.Find(c => c.chapterID == question.chapterID);
                if (chapterData != null)
                {
                    chapterData.questionData.Add(question);
                }
            }

            return pictures;
        }

        // 取书的数据, 已下载但未读取的书从本地文件读取
        public BookData getBookData(int bookID)
        {
            BookData book;
            if (!bookData.TryGetValue(bookID, out book))
            {
                return null;
            }
            if (!book.checkData())
            {
                BookManager.instance.loadBookData(bookID);
            }
            return bookData.ContainsKey(bookID) ? book : null;
        }

        // 书已完整下载(数据和封面)
        public bool checkBookData(int bookID)
        {
            BookData book = getBookData(bookID);
            return book != null && book.checkData() && File.Exists(Global.getBookPath(bookID) + "cover.jpg");
        }

        public QuestionData getQuestionData(int bookID, int questionID)
        {
            BookData book = getBookData(bookID);
            if (book == null)
            {
                return null;
            }
            foreach (ChapterData chapter in book.chapterData)
            {
                foreach (QuestionData question in chapter.questionData)
                {
                    if (question.questionID == questionID)
                    {
                        return question;
                    }
                }
            }
            return null;
        }

        public ItemData getItemData(int itemID)
        {
            ItemData item;
            itemData.TryGetValue(itemID, out item);
            return item;
        }

        public TitleData getTitleByID(int id)
        {
            return titleData.Find(t => t.titleID == id);
        }

        public char getRandormWord()
        {
            return randomWords[UnityEngine.Random.Range(0, randomWords.Length)];
        }
    }
}
