// Stands in for the Unity engine (UnityEngine.dll): WWW, AssetBundle, Caching and UnityEngine.Networking's
// UnityWebRequest. Downloads are real HTTP GETs (or file:// reads) on a background thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // One GET, run on the thread pool; `done` turns true when data/error are set.
    internal sealed class Download
    {
        static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        public volatile bool done;
        public volatile float progress;
        public byte[] data;
        public long code;
        public string httpError, networkError;

        public Download(string url, Action<Download> finished)
        {
            Task.Run(async () =>
            {
                try
                {
                    await get(url);
                }
                catch (Exception e)
                {
                    networkError = e.Message;
                }
                progress = 1f;
                done = true;
                finished?.Invoke(this);
            });
        }

        async Task get(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                data = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
                code = 200;
                return;
            }
            using (HttpResponseMessage resp = await http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
            using (Stream s = await resp.Content.ReadAsStreamAsync(cancel.Token))
            {
                code = (long)resp.StatusCode;
                long length = resp.Content.Headers.ContentLength ?? -1;
                MemoryStream ms = new MemoryStream();
                byte[] buf = new byte[65536];
                int n;
                while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0)
                {
                    ms.Write(buf, 0, n);
                    if (length > 0)
                        progress = Math.Min(0.99f, (float)ms.Length / length);
                }
                data = ms.ToArray();
                if (!resp.IsSuccessStatusCode)
                    httpError = code + " " + resp.ReasonPhrase;
            }
        }

        public void Cancel()
        {
            cancel.Cancel();
        }

        internal static string decode(byte[] bytes)
        {
            if (bytes == null)
                return "";
            string s = Encoding.UTF8.GetString(bytes);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string url;
        readonly Download download;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            download = new Download(url, null);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached, so each call starts a fresh download,
            // whereas Unity serves a bundle of that version from its cache when it holds one.
            return new WWW(url);
        }

        public override bool keepWaiting { get { return !download.done; } }
        public bool isDone { get { return download.done; } }
        public float progress { get { return download.progress; } }
        public string error { get { return download.done ? download.networkError ?? download.httpError : null; } }
        public byte[] bytes { get { return download.data ?? new byte[0]; } }
        public string text { get { return Download.decode(download.data); } }

        // The bundle's content is not read: its assets are blank placeholders named as asked.
        public AssetBundle assetBundle
        {
            get
            {
                if (!download.done || error != null)
                    return null;
                if (bundle == null)
                    bundle = new AssetBundle { name = Path.GetFileName(new Uri(url).AbsolutePath) };
                return bundle;
            }
        }

        public void Dispose()
        {
            download.Cancel();
        }
    }

    // Missing art: every asset asked for is a blank placeholder named as asked.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public Object mainAsset { get { return LoadAsset(name); } }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(GameObject));
        }

        public Object LoadAsset(string name, Type type)
        {
            lock (assets)
            {
                string key = name + "|" + type;
                if (!assets.TryGetValue(key, out Object o))
                    assets[key] = o = Resources.placeholder(name, type);
                return o;
            }
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.asset = LoadAsset(name, type);
            // The request is finished before it is returned, so it is already done on the first
            // check; Unity completes an AssetBundleRequest asynchronously.
            r.finish();
            return r;
        }

        public Object[] LoadAllAssets()
        {
            lock (assets)
                return new List<Object>(assets.Values).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            lock (assets)
            {
                if (unloadAllLoadedObjects)
                    foreach (Object o in assets.Values)
                        Host.destroyNow(o);
                assets.Clear();
            }
            destroyed = true;
        }
    }

    public static class Caching
    {
        public static bool ClearCache()
        {
            // Always returns true and clears nothing, since nothing here is cached.
            return true;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        Download download;

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerBuffer() };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            download = new Download(url, d =>
            {
                if (downloadHandler != null)
                    downloadHandler.bytes = d.data;
                op.finish();
            });
            return op;
        }

        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        public bool isDone { get { return download != null && download.done; } }
        public long responseCode { get { return isDone ? download.code : 0; } }
        public bool isNetworkError { get { return isDone && download.networkError != null; } }
        public bool isHttpError { get { return isDone && download.code >= 400; } }

        public string error
        {
            get
            {
                if (isNetworkError)
                    return download.networkError;
                return isHttpError ? "HTTP/1.1 " + download.httpError : null;
            }
        }

        public void Dispose()
        {
            download?.Cancel();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler
    {
        internal byte[] bytes;

        public byte[] data { get { return bytes; } }
        public string text { get { return Download.decode(bytes); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
