/*
 * Downloads book content files over HTTP into per-book folders, records finished books in
 * PlayerPrefs, and reloads them from disk. Each download is a chain on one DownloadState:
 * book.xml, then question.xml, then every picture that question parsing lists, then cover.jpg.
 * Each step is started from the previous step's response callback on a background thread. Finished
 * chains, retries and HTTP failures are passed back through a queue and shared fields that Update
 * drains on the main thread, where persistence and caller callbacks run. dicDownload holds the
 * in-flight tasks by book id, and the batch methods rely on Update removing a task before calling
 * its onfinish.
 */
using MiniJSON;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;
using System.IO;
using System.Net;
using UnityEngine;

namespace BookGame
{
    public class BookManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so each instance that wakes overwrites the previous one.
        /// </summary>
        public static BookManager instance;

        /// <summary>
        /// Book id as a decimal string mapped to its update time; saved as JSON under the "books"
        /// PlayerPrefs key after each completed download or failed load.
        /// </summary>
        Dictionary<string, object> books = new Dictionary<string, object>();
        /// <summary>
        /// In-flight tasks by book id, touched from response threads as well as the main thread; a
        /// book with an entry here is treated as already downloading.
        /// </summary>
        ConcurrentDictionary<int, DownloadTask> dicDownload = new ConcurrentDictionary<int, DownloadTask>();

        /// <summary>
        /// Set by a failing stage on a response thread and cleared by Update after one retry
        /// decision; it holds a single task, so a later failure before the next frame replaces an
        /// earlier one.
        /// </summary>
        DownloadTask retryTask;
        /// <summary>
        /// Chains whose cover was written, waiting for Update to persist them and call onfinish on
        /// the main thread.
        /// </summary>
        ConcurrentQueue<DownloadState> queueState = new ConcurrentQueue<DownloadState>();
        /// <summary>
        /// Raised after failedState is written in httpResponse; Update checks it to run the failed
        /// chain's onError on the main thread.
        /// </summary>
        volatile bool isDownloadError;
        DownloadState failedState;

        public class DownloadTask
        {
            public int bookID;
            public string updateTime = string.Empty;
            public Action onfinish;
            /// <summary>
            /// Number of retries Update has already started; the book stage stores this same object
            /// as retryTask, so the count carries across attempts.
            /// </summary>
            public int retryTimes;
            public Action onError;

            public DownloadTask(int bid, Action finish = null, string time = "", Action error = null)
            {
                bookID = bid;
                onfinish = finish;
                updateTime = time;
                onError = error;
            }
        }

        /// <summary>
        /// Mutable state for one chain; url and onDownload are overwritten by each stage, and the
        /// next request starts only from the previous callback, so stages of one chain never
        /// overlap.
        /// </summary>
        public class DownloadState
        {
            public int bookID;
            public string updateTime;
            public Action onfinish;
            public Action onError;
            public string path;
            public string url;
            public Action<Stream, long> onDownload;
            public HttpWebRequest request;
            public List<string> pictureList;
            /// <summary>
            /// 64 KB copy buffer reused for every picture and the cover of the chain.
            /// </summary>
            public byte[] buffer = new byte[65536];
        }

        void Awake()
        {
            instance = this;

        }

        void Start()
        {
            // Without a saved key the empty dictionary from the field initializer is kept.
            if(PlayerPrefs.HasKey("books"))
                books = Json.Deserialize(PlayerPrefs.GetString("books")) as Dictionary<string, object>;

            foreach (var kvp in books)
            {
                // Keys are written with int.ToString, so int.Parse reads them back; a non-numeric
                // key would throw here.
                int key = int.Parse(kvp.Key);
                // A book counts as installed only when all three files exist; otherwise it stays
                // in books but gets no BookData.
                if (File.Exists(Global.getBookPath(key) + "/question.xml") &&
                    File.Exists(Global.getBookPath(key) + "/book.xml") &&
                    File.Exists(Global.getBookPath(key) + "/cover.jpg"))
                {
                    BookData data = new BookData();
                    data.bookID = key;
                    DataManager.instance.bookData[key] = data;
                    data.updateTime = kvp.Value.ToString();

                }
            }
        }

        public void downloadBook(int bookID, Action onfinish = null, Action onError = null)
        {
            downloadBook(bookID, string.Empty, onfinish, onError);
        }

        public void downloadBook(int bookID, string updateTime, Action onfinish = null, Action onError = null)
        {
            DownloadTask task = null;
            dicDownload.TryGetValue(bookID, out task);
            // A chain for this book is already running: no second chain starts, and onError, if
            // given, is called at once. Update reads onfinish from the task, so the replacement
            // callback is the one used when the running chain completes.
            if (task != null)
            {
                task.updateTime = updateTime;
                task.onfinish = onfinish;
                task.onError = onError;
                DebugManager.instance.addLog("redownload book " + bookID);
                if (onError != null) onError();
            }
            else
            {
                task = new DownloadTask(bookID, onfinish, updateTime, onError);
                dicDownload[bookID] = task;
                download(task);
            }
        }

        public void downloadBooks(List<int> booksID, Action onfinish = null)
        {
            // Clearing forgets running tasks, so an in-flight chain for a book not in this list
            // finishes without being saved or reported, because Update finds no task for it.
            dicDownload.Clear();

            foreach (int bid in booksID)
            {
                // Update removes a task before calling its onfinish, so only the completion that
                // empties the dictionary fires the batch callback; e.g. with books 3 and 5,
                // finishing 3 leaves Count 1, finishing 5 leaves 0 and fires it. A book dropped
                // after its retries leaves the dictionary without running this check.
                DownloadTask task = new DownloadTask(bid, () =>
                {
                    if (dicDownload.Count == 0 && onfinish != null)
                    {
                        onfinish();
                    }
                });
                dicDownload[bid] = task;
                download(task);

            }
        }

        public void downloadTasks(List<DownloadTask> taskList, Action onfinish = null)
        {
            dicDownload.Clear();


            foreach (DownloadTask task in taskList)
            {
                // Any onfinish the caller set on the task is replaced by the shared completion
                // check.
                task.onfinish = () =>
                {
                    if (dicDownload.Count == 0 && onfinish != null)
                    {
                        onfinish();
                    }
                };

                dicDownload[task.bookID] = task;
                download(task);

            }
        }

        /// <summary>
        /// Reads both XML files from the book folder and passes their text to DataManager, book.xml
        /// before question.xml.
        /// </summary>
        public void loadBookData(int bookID)
        {
            try
            {
                FileStream file = File.OpenRead(Global.getBookPath(bookID) + "/book.xml");
                byte[] bytes = new byte[file.Length];
                file.Seek(0, SeekOrigin.Begin);
                file.Read(bytes, 0, (int)file.Length);
                file.Close();
                string content = System.Text.Encoding.UTF8.GetString(bytes);
                DataManager.instance.loadBook(content);

                file = File.OpenRead(Global.getBookPath(bookID) + "/question.xml");
                bytes = new byte[file.Length];
                file.Seek(0, SeekOrigin.Begin);
                file.Read(bytes, 0, (int)file.Length);
                file.Close();
                content = System.Text.Encoding.UTF8.GetString(bytes);
                DataManager.instance.loadQuestion(content);

            }
            catch (Exception e)
            {

                DebugManager.instance.addError(e.Message + "\r\n" + e.StackTrace, true);
                // The stored update time is read before the entry is removed, so the fresh
                // download keeps it; the book also leaves the saved list until that download
                // completes and Update writes it back.
                BookData bookData = DataManager.instance.bookData[bookID];
                downloadBook(bookID, bookData.updateTime);
                DataManager.instance.bookData.Remove(bookID);
                books.Remove(bookID.ToString());
                PlayerPrefs.SetString("books", Json.Serialize(books));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Copies the task into a new state, so every attempt, retries included, begins again at
        /// book.xml and gets a fresh picture list.
        /// </summary>
        void download(DownloadTask task)
        {
            DownloadState state = new DownloadState();
            state.bookID = task.bookID;
            state.updateTime = task.updateTime;
            state.onfinish = task.onfinish;
            state.onError = task.onError;
            state.path = Global.getBookPath(state.bookID);
            if (!Directory.Exists(state.path))
                Directory.CreateDirectory(state.path);
            DebugManager.instance.addLog("download book " + state.bookID);

            state.url = Global.bookUrl + state.bookID + "/book.xml";

            // Runs on a response thread; the downloaded text is written back as UTF-8, so the file
            // matches what loadBook receives.
            state.onDownload = (Stream stream, long total) =>
            {
                try
                {
                    StreamReader readStream = new StreamReader(stream, System.Text.Encoding.UTF8);
                    string content = readStream.ReadToEnd();

                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
                    FileStream file = new FileStream(state.path + "/book.xml", FileMode.Create);
                    file.Write(bytes, 0, bytes.Length);
                    file.Flush();
                    file.Close();
                    DataManager.instance.loadBook(content);
                    downloadQuestion(state);

                }
                catch (Exception e)
                {

                    DebugManager.instance.addError("downloadBook " + state.bookID + " error: " + e.Message + "\n stack:" + e.StackTrace, true);
                    // Stores the task object itself, so its retryTimes grows with each attempt.
                    retryTask = task;

                }
            };

            httpRequest(state, true);


        }

        void downloadQuestion(DownloadState state)
        {
            state.url = Global.bookUrl + state.bookID + "/question.xml";
            state.onDownload = (Stream stream, long total) =>
            {
                try
                {
                    StreamReader readStream = new StreamReader(stream, System.Text.Encoding.UTF8);
                    string content = readStream.ReadToEnd();

                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
                    FileStream file = new FileStream(state.path + "/question.xml", FileMode.Create);
                    file.Write(bytes, 0, bytes.Length);
                    file.Flush();
                    file.Close();
                    // Question parsing returns the picture file names that the next stage fetches
                    // one at a time.
                    state.pictureList = DataManager.instance.loadQuestion(content);

                    if (state.pictureList != null && state.pictureList.Count > 0)
                        downloadPic(state);
                    else
                        downloadCover(state);

                }
                catch (Exception e)
                {

                    DebugManager.instance.addError("downloadQuestion " + state.bookID + " error: " + e.Message + "\n stack:" + e.StackTrace, true);
                    // Later stages look the task up again, so a task already removed from
                    // dicDownload gets no retry.
                    if (dicDownload.ContainsKey(state.bookID))
                        retryTask = dicDownload[state.bookID];
                }
            };

            httpRequest(state, true);

        }
        /// <summary>
        /// Fetches pictureList[0], removes it after writing, and calls itself from the callback
        /// until the list is empty, then moves to the cover.
        /// </summary>
        void downloadPic(DownloadState state)
        {

            if (state.pictureList.Count == 0)
            {
                downloadCover(state);

            }
            else
            {

                string file = state.pictureList[0];
                state.url = Global.bookUrl + state.bookID + "/" + file;

                state.onDownload = (Stream stream, long total) =>
                {
                    try
                    {
                        int len = 0;
                        // The entry is appended to the folder path with no separator while the URL
                        // adds one; e.g. folder /data/books/7 with entry /img/a.png gives
                        // /data/books/7/img/a.png and passes, entry /../8/a.png resolves to
                        // /data/books/8/a.png and is rejected, and entry a.png gives
                        // /data/books/7a.png and is rejected too.
                        string target = state.path + file;
                        if (!isInsideFolder(state.path, target))
                            throw new IOException("invalid picture path " + file);
                        FileStream fs = new FileStream(target, FileMode.Create);
                        while ((len = stream.Read(state.buffer, 0, state.buffer.Length)) > 0)
                        {
                            fs.Write(state.buffer, 0, len);
                        }
                        fs.Flush();
                        fs.Close();
                        // Removed only after a full write, so a failure leaves the entry in place;
                        // a retry rebuilds the list anyway.
                        state.pictureList.RemoveAt(0);
                        downloadPic(state);
                    }
                    catch (Exception e)
                    {

                        DebugManager.instance.addError("downloadPic " + state.bookID + " error: " + e.Message + "\n stack:" + e.StackTrace, true);
                        if (dicDownload.ContainsKey(state.bookID))
                            retryTask = dicDownload[state.bookID];
                    }
                };

                httpRequest(state, true);
            }

        }

        /// <summary>
        /// Appends exactly one separator to the normalized folder so a sibling such as
        /// /data/books/70 cannot pass as inside /data/books/7; the prefix test is ordinal, hence
        /// case-sensitive.
        /// </summary>
        private static bool isInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Last stage of the chain; KeepAlive is off because no further request follows it.
        /// </summary>
        void downloadCover(DownloadState state)
        {
            state.url = Global.bookUrl + state.bookID + "/cover.jpg";

            state.onDownload = (Stream stream, long total) =>
            {

                try
                {
                    int len = 0;
                    FileStream fs = new FileStream(state.path + "/" + "cover.jpg", FileMode.Create);
                    while ((len = stream.Read(state.buffer, 0, state.buffer.Length)) > 0)
                    {
                        fs.Write(state.buffer, 0, len);
                    }
                    fs.Flush();
                    fs.Close();
                    // Handing the state to Update moves saving and onfinish onto the main thread.
                    queueState.Enqueue(state);

                }
                catch (Exception e)
                {

                    DebugManager.instance.addError("downloadCover " + state.bookID + " error" + e.Message, true);
                    if (dicDownload.ContainsKey(state.bookID))
                        retryTask = dicDownload[state.bookID];
                }
            };

            httpRequest(state, false);
        }

        /// <summary>
        /// Handles at most one retry, one finished chain and one failure per frame.
        /// </summary>
        void Update()
        {


            if (retryTask != null)
            {
                // Counts 0 to 2 start another attempt, so a book gets at most four attempts; at 3
                // the task is dropped with no callback.
                if (retryTask.retryTimes < 3)
                {
                    retryTask.retryTimes++;
                    DebugManager.instance.addWarining("retry download " + retryTask.bookID);
                    download(retryTask);
                }
                else
                {
                    dicDownload.TryRemove(retryTask.bookID, out _);
                }
                retryTask = null;
            }

            if (queueState.Count > 0)
            {

                DownloadState state;
                // Only this method dequeues, so after the Count check the dequeue yields a state.
                queueState.TryDequeue(out state);

                DownloadTask task = null;
                dicDownload.TryGetValue(state.bookID, out task);

                // No task means it was removed, e.g. by a batch Clear, and the finished download
                // is neither saved nor reported.
                if (task != null)
                {
                    BookData book = DataManager.instance.getBookData(task.bookID);
                    // An empty task time keeps the book's existing time; e.g. a book saved with
                    // time T and fetched again through downloadBook(id) stays at T, while a book
                    // with no time takes the empty string.
                    if (task.updateTime.Length > 0 || book.updateTime == null)
                    {
                        book.updateTime = task.updateTime;
                    }
                    books[task.bookID.ToString()] = book.updateTime;
                    PlayerPrefs.SetString("books", Json.Serialize(books));
                    PlayerPrefs.Save();
                    // Removed before onfinish runs, which the batch completion checks rely on.
                    dicDownload.TryRemove(task.bookID, out _);
                    if (task.onfinish != null) task.onfinish();

                }
            }

            // If the failed chain has no onError, the flag and failedState stay set.
            if (isDownloadError && failedState.onError != null)
            {
                failedState.onError();
                failedState = null;
                isDownloadError = false;
            }

        }

        /// <summary>
        /// Starts an asynchronous GET; the request is kept on the state because httpResponse needs
        /// it to end the call. A failure while creating or starting it calls onError directly on
        /// the current thread, which may be a response thread, and sets no retry.
        /// </summary>
        void httpRequest(DownloadState state, bool keepalive)
        {
            try
            {
                Uri uri = new Uri(state.url);

                HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
                request.Method = "GET";
                request.KeepAlive = keepalive;

                state.request = request;

                request.BeginGetResponse(new AsyncCallback(httpResponse), state);



            }
            catch (Exception e)
            {
                DebugManager.instance.addError("httpRequest error: " + e.Message + "\r\n" + state.url + "\n stack:" + e.StackTrace, true);
                if (state.onError != null) state.onError();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; the stage callback runs before the stream closes and
        /// begins the next stage's request from inside this call.
        /// </summary>
        void httpResponse(IAsyncResult ar)
        {

            DownloadState state = ar.AsyncState as DownloadState;

            try
            {

                HttpWebResponse response = state.request.EndGetResponse(ar) as HttpWebResponse;

                Stream stream = response.GetResponseStream();
                if (state.onDownload != null)
                    state.onDownload(stream, response.ContentLength);
                stream.Close();
                response.Close();
            }
            catch (Exception e)
            {
                // Reached when the response itself fails, e.g. an HTTP error status, since stage
                // callbacks catch their own errors; the task is dropped without retry and the
                // state handed to Update for onError.
                DebugManager.instance.addError("httpResponse error: " + e.Message + "\r\n" + state.url + "\n stack:" + e.StackTrace, true);
                dicDownload.TryRemove(state.bookID, out _);
                failedState = state;
                isDownloadError = true;
            }
        }

        /// <summary>
        /// Downloads any URL to any path outside the book chain; the state's book id stays 0 and no
        /// task is registered, so an HTTP failure reaches Update with no onError to call.
        /// </summary>
        public void downloadFile(string url, string file, Action onfinish = null, Action<float> ondownload = null)
        {
            DownloadState state = new DownloadState();
            state.url = url;

            state.onDownload = (Stream stream, long total) =>
            {
                try
                {
                    int len = 0, size = 0;
                    FileStream fs = new FileStream(file, FileMode.Create);
                    while ((len = stream.Read(state.buffer, 0, state.buffer.Length)) > 0)
                    {
                        fs.Write(state.buffer, 0, len);
                        size += len;
                        // Progress is bytes so far over Content-Length; with 200000 bytes, the
                        // first 65536-byte read reports about 0.33. An unknown length comes
                        // through as -1 and gives negative values. Both callbacks run on the
                        // response thread.
                        if (ondownload != null) ondownload(size * 1f / total);
                    }
                    fs.Flush();
                    fs.Close();
                    if (onfinish != null) onfinish();
                }
                catch (Exception e)
                {

                    // Errors are only logged, and onfinish is not called.
                    DebugManager.instance.addError("downloadFile " + url + " error: " + e.Message + "\n stack:" + e.StackTrace, true);
                }

            };

            httpRequest(state, true);
        }

    }
}
