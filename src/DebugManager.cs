/*
 * Keeps an on-screen debug overlay and a log file, and can upload that file. The add methods write
 * to Unity's console and/or the file, and keep the last 15 messages with a colour style for OnGUI.
 * OnGUI draws those messages along with an FPS reading computed in Update and the seconds since
 * the last network message. The file at persistentDataPath/log.txt is deleted in Awake and
 * reopened for appending with auto-flush. sendLog closes the writer, uploads the file over FTP
 * asynchronously and reopens the writer, and the uploading flag blocks overlapping uploads.
 */
using System.IO;
using UnityEngine;
using BookGame;
using System.Text;
using System.Net;
using System;

public class DebugManager : MonoBehaviour
{
    public static DebugManager instance;
    /// <summary>
    /// Seconds between FPS samples.
    /// </summary>
    private float updateInterval = 1f;
    public bool isShow;
    public bool isShowFPS = true;
    public bool isShowLOG = true;
    public bool isShowNetWork;
    /// <summary>
    /// Holds KeyValuePair entries of text and GUIStyle, capped at 15 by the add methods.
    /// </summary>
    private System.Collections.ArrayList logList = new System.Collections.ArrayList();
    private GUIStyle style = new GUIStyle();
    private GUIStyle styleWarning = new GUIStyle();
    private GUIStyle styleError = new GUIStyle();
    private StringBuilder builder = new StringBuilder();
    [HideInInspector]
    public string logPath = string.Empty;
    private bool uploading;

    private float lastInterval;

    private int frames;

    private float fps;

    private float lastNetRecvTime;

    private int lastNetRecvMsgId;

    private StreamWriter writer;
    void Awake()
    {
        instance = this;

        logPath = Application.persistentDataPath + "/log.txt";
        logList.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>("log path = " + logPath, style));
        // Deleting the file before opening it for append gives each run a fresh file, whose first
        // overlay entry records its path.
        if (File.Exists(logPath))
        {
            File.Delete(logPath);
        }
        initWriter();
    }

    /// <summary>
    /// Closes any open writer first, so only one writer holds the file.
    /// </summary>
    public void initWriter()
    {
        if (writer != null)
        {
            closeWriter();
        }
        writer = new StreamWriter(logPath, true, System.Text.Encoding.UTF8);
        writer.AutoFlush = true;
    }

    /// <summary>
    /// Leaves writer null, so the add methods skip the file until initWriter runs again.
    /// </summary>
    public void closeWriter()
    {
        if (writer != null)
        {
            writer.Close();
        }
        writer = null;
    }

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        style.fontSize = 24;
        style.normal.textColor = Color.green;
        styleWarning.fontSize = 24;
        styleWarning.normal.textColor = Color.yellow;
        styleError.fontSize = 24;
        styleError.normal.textColor = Color.red;
    }

    void OnDestroy()
    {
        closeWriter();
    }

    public void addLog(string msg)
    {
        UnityEngine.Debug.Log(msg);
        // The oldest entry is dropped at 15. The extra "\r\n" puts a blank line after each entry
        // in the file.
        if (logList.Count >= 15)
        {
            logList.RemoveAt(0);
        }
        logList.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>(msg, style));
        if (writer != null)
        {
            writer.WriteLine(msg + "\r\n");
        }
    }

    public void addWarining(string msg)
    {
        UnityEngine.Debug.LogWarning(msg);
        if (logList.Count >= 15)
        {
            logList.RemoveAt(0);
        }
        logList.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>(msg, styleWarning));
        if (writer != null)
        {
            writer.WriteLine(msg + "\r\n");
        }
    }
    /// <summary>
    /// With thrown true, the message goes to Unity's error log and not the file. With false, it
    /// goes only to the file. Either way it appears in red in the overlay.
    /// </summary>
    public void addError(string msg, bool thrown=true)
    {
        if(thrown)
        {
            UnityEngine.Debug.LogError(msg);
        }
        else if (writer != null)
        {
            writer.WriteLine(msg + "\r\n");
        }
        if (logList.Count >= 15)
        {
            logList.RemoveAt(0);
        }
        logList.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>(msg, styleError));
    }

    public void addNetWork(int recvMsgId)
    {
        // Uses Time.time, so the overlay shows whole game-time seconds since this call.
        lastNetRecvTime = Time.time;
        lastNetRecvMsgId = recvMsgId;
    }

    void OnGUI()
    {
        if (!isShow)
        {
            return;
        }
        GUI.depth = 0;
        if (isShowLOG)
        {
            int i = 0;
            try
            {
                foreach (System.Collections.Generic.KeyValuePair<string, GUIStyle> kv in logList)
                {
                    // Each entry takes a 50-pixel row counted down from the top of the screen.
                    GUI.Label(new Rect(5, 50 * i++, 1000, 50), kv.Key, kv.Value);
                }
            }
            catch
            {
            }
        }

        if (isShowFPS)
        {
            builder.Length = 0;
            builder.AppendFormat("@{0}X{1},FPS:{2}", Screen.width, Screen.height, (int)fps);
            GUI.Box(new Rect(5, Screen.height - 40, 200, 30), builder.ToString(), style);
        }

        // Shown only after a message id above zero has been recorded.
        if (isShowNetWork && lastNetRecvMsgId > 0)
        {
            builder.Length = 0;
            builder.AppendFormat("Last Recv Time:{0}  recvMsgId={1}", (int)(Time.time - lastNetRecvTime), lastNetRecvMsgId);
            GUI.Box(new Rect(5, Screen.height - 80, 200, 30), builder.ToString(), style);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!isShow)
        {
            return;
        }
        if (!isShowFPS)
        {
            return;
        }
        ++frames;

        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 62 frames over 1.02 s gives 60.78, which displays as 60 after the int
            // cast.
            fps = (float)frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }

    /// <summary>
    /// Ignored while an earlier upload is still pending.
    /// </summary>
    public void sendLog()
    {
        if (uploading)
        {
            return;
        }
        LogManager.instance.setErrorLog();
        addLog("Send Time:" + System.DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss"));
        // The writer must be closed before File.Open. An empty file reopens the writer and returns
        // without uploading.
        instance.closeWriter();
        FileStream fs = File.Open(instance.logPath, FileMode.Open);
        if (fs.Length == 0)
        {
            fs.Close();
            instance.initWriter();
            return;
        }

        string platform = string.Empty;
        // OSX editor is reported as ios.
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            platform = "ios";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            platform = "pc";
        }
        else
        {
            platform = "unknown";
        }

        uploading = true;

        try
        {
            // Builds a name from the timestamp, platform and school id, and the upload path
            // appends ".txt".
            string fileName = System.DateTime.Now.ToString("yyMMddHHmmss") + "_" + platform + "_" + Global.userData.schoolID + ".log";

            Uri target = new Uri(Global.ftpUrl + "log/" + fileName + ".txt");
            FtpWebRequest ftp = FtpWebRequest.Create(target) as FtpWebRequest;
            ftp.Method = WebRequestMethods.Ftp.UploadFile;
            ftp.Credentials = new NetworkCredential("ftplog", Global.ftpPwd);

            ftp.BeginGetRequestStream(arg =>
            {
                try
                {
                    FtpWebRequest req = arg.AsyncState as FtpWebRequest;
                    System.IO.Stream stm = req.EndGetRequestStream(arg);
                    // Reads the whole file into memory and closes it, then reopens the writer
                    // before sending, so logging resumes while the transfer runs.
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    instance.initWriter();
                    stm.Write(bytes, 0, bytes.Length);
                    stm.Close();

                    req.BeginGetResponse(ar =>
                    {
                        try
                        {
                            FtpWebRequest rq = ar.AsyncState as FtpWebRequest;
                            FtpWebResponse rp = rq.EndGetResponse(ar) as FtpWebResponse;
                            rp.Close();
                        }
                        catch (Exception ex)
                        {
                            UnityEngine.Debug.Log("uploadLog faile: " + ex.Message);
                        }
                        // Cleared whether or not the response succeeded, which allows the next
                        // upload.
                        uploading = false;
                    }, req);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log("uploadLog faile: " + ex.Message);
                    fs.Close();
                    instance.initWriter();
                    uploading = false;
                }
            }, ftp);

            // Shown as soon as the request starts, before the upload has completed.
            ConfirmPanel.instance.show("日志已发送", 1);
        }
        catch (Exception ex)
        {
            // On a synchronous failure, the file is closed, the writer reopened and a retry
            // allowed.
            UnityEngine.Debug.Log("uploadLog faile: " + ex.Message);
            if (fs != null)
            {
                fs.Close();
            }
            instance.initWriter();
            uploading = false;
        }
    }
}
