/*
 * Loads AssetBundles through Unity's versioned cache, keeps each by file name, and serves assets
 * from those bundles or from Resources. The getOrLoad methods pick the bundle only when
 * PlayerPrefs has a key equal to the bundle name, otherwise loading path plus name from Resources.
 * Coroutines return results through callbacks or the public abReq, resReq and asset fields, read
 * after they finish. Images and files can also be downloaded to disk and cached images read back.
 */
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// Record of one loaded bundle with the url and version it came from.
    /// </summary>
    public class AssetRef
	{
		public AssetBundle asset;
		public string url;
		public string filename;
		public int version;
	}

	public class AssetManager : MonoBehaviour 
	{
		public static AssetManager instance;
		public AssetBundleRequest abReq;
		public ResourceRequest resReq;
		/// <summary>
		/// Loaded bundles keyed by the url's file name without extension.
		/// </summary>
		Dictionary<string, AssetRef> assets = new Dictionary<string, AssetRef>();
		[HideInInspector]
		public Object asset;

		/// <summary>
		/// Request currently run by loadAsset or downloadTexture; reset to null when done, which
		/// stops Update from reporting progress.
		/// </summary>
		public WWW www;

		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		System.Action<float> onAssetDownload;

		void Awake()
		{
			instance = this;
		}

		void Update()
		{
			if (www != null)
			{
				if (onAssetDownload != null)
				{
					onAssetDownload(www.progress);
				}
			}
		}

		/// <summary>
		/// 从网络加载assetbundle
		/// </summary>
		/// <param name="url">AssetBundle的网络地址.</param>
		/// <param name="version">版本号。每次修改之后需要改变</param>
		/// <param name="onfinish">加载成功回调</param>
		/// <param name="onerror">加载失败回调.</param>
		public IEnumerator loadAsset(string url, int version, System.Action<AssetBundle> onfinish = null, System.Action<string> onerror = null, System.Action<float> ondownload = null)
		{
			// For example ".../bundles/main.unity3d" gives the key "main", the name later passed
			// to getAsset.
			string filename = Path.GetFileNameWithoutExtension(url);

			// A version different from the cached copy forces a fresh download.
			www = WWW.LoadFromCacheOrDownload(url, version);

			onAssetDownload = ondownload;

			yield return www;

			// On failure the dictionary is left untouched and onfinish is not called.
			if (!string.IsNullOrEmpty(www.error))
			{
				if (onerror != null)
				{
					onerror(www.error);
				}

				www.Dispose();
				www = null;
				yield break;
			}

			// Loading the same name again replaces the earlier entry.
			assets[filename] = new AssetRef() { asset = www.assetBundle, url = url, filename = filename, version = version };

			if (onfinish != null)
			{
				onfinish(www.assetBundle);
			}

			www.Dispose();
			www = null;
		}

		public IEnumerator loadAssets(List<KeyValuePair<string, int>> files)
		{
			foreach(KeyValuePair<string, int> file in files)
			{
				string url = Global.gameSettings.assetRootPath + file.Key;

				// A local request, so the shared www and its progress callback are not used here.
				WWW www = WWW.LoadFromCacheOrDownload(url, file.Value);
				yield return www;

				if (www.assetBundle != null)
				{
					// Every asset in the bundle is loaded, then unused assets are released and a
					// frame passes before the next file.
					www.assetBundle.LoadAllAssets();
				}
				www.Dispose();
				Resources.UnloadUnusedAssets();
				yield return new WaitForEndOfFrame();
			}

		}

		/// <summary>
		/// 这个接口只能加载AssetBundle包中的资源
		/// </summary>
		/// <returns>The asset.</returns>
		/// <param name="filename">AssetBundle的名字，与loadAsset的参数filename一致.</param>
		public Object getAsset(string filename)
		{
			if (assets.ContainsKey(filename))
			{
				return assets[filename].asset.mainAsset;
			}

			return null;
		}

		/// <summary>
		/// 这个接口只能加载AssetBundle包中的资源
		/// </summary>
		/// <returns>The asset.</returns>
		/// <param name="filename">AssetBundle的名字，与loadAsset的参数filename一致.</param>
		/// <param name="assetname">AssetBundle中资源的名字.</param>
		public Object getAsset(string filename, string assetname)
		{
			if (assets.ContainsKey(filename))
			{
				return assets[filename].asset.LoadAsset(assetname);
			}

			return null;
		}

		public Object getAsset(string filename, string asset, System.Type type)
		{
			if (assets.ContainsKey(filename))
			{
				return assets[filename].asset.LoadAsset(asset, type);
			}

			return null;
		}

		public IEnumerator getAssetAsync(string filename, string assetname)
		{
			// Requires filename to have been loaded by loadAsset, since the dictionary is indexed
			// directly; callers read the result from abReq.
			abReq = assets[filename].asset.LoadAssetAsync(assetname, typeof(GameObject));
			yield return abReq;
		}

		// 参数filename是AssetBundle的bundleName
		public IEnumerator getOrLoadAsync(string filename, string path)
		{
			// The result is left in the asset field; the GameObject cast turns any other type into
			// null.
			if (PlayerPrefs.HasKey(filename))
			{
				abReq = assets[filename].asset.LoadAssetAsync(filename, typeof(GameObject));
				yield return abReq;
				asset = abReq.asset as GameObject;
			}
			else
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(path);
				builder.Append(filename);

				resReq = Resources.LoadAsync(builder.ToString());
				yield return resReq;
				asset = resReq.asset as GameObject;
			}
		}

		/// <summary>
		/// 加载Asset
		/// 如果已经加载过此AssetBundle，则在bundle中查找并返回
		/// 如果未加载此AssetBundle，则在Resources下的path目录中返回同名的Asset
		/// </summary>
		/// <returns>The or load asset.</returns>
		/// <param name="filename">Filename.bundle的文件名，作为字典的键</param>
		public Object getOrLoadAsset(string filename, string path)
		{ 
			// Without the PlayerPrefs key the asset comes from Resources at path plus filename,
			// e.g. "UI/" and "Main" give "UI/Main".
			if (PlayerPrefs.HasKey(filename))
			{
				return getAsset(filename);
			}

			StringBuilder builder = new StringBuilder ();
			builder.Append(path);
			builder.Append(filename);

			return Resources.Load(builder.ToString());
		}

		public Object getOrLoadAsset(string filename, string res, string path)
		{ 
			// Same choice as above, but res names the asset inside the bundle and also follows
			// path for Resources.
			if (PlayerPrefs.HasKey(filename))
			{
				return getAsset(filename, res);
			}

			StringBuilder builder = new StringBuilder ();
			builder.Append(path);
			builder.Append(res);

			return Resources.Load(builder.ToString());
		}

		public Object getOrLoadAsset(string filename, string res, System.Type type, string path)
		{ 
			if (PlayerPrefs.HasKey(filename))
			{
				return getAsset(filename, res, type);
			}

			StringBuilder builder = new StringBuilder ();
			builder.Append(path);
			builder.Append(res);

			return Resources.Load(builder.ToString(), type);
		}

		public void unloadAsset(string file)
		{
			
		}

		/// <summary>
		/// 异步下载图片到指定的本地路径
		/// </summary>
		/// <returns>The texture.</returns>
		/// <param name="url">Url.</param>
		/// <param name="path">Path.</param>
		/// <param name="onfinish">Onfinish.</param>
		public IEnumerator downloadTexture(string url, string path, System.Action onfinish = null)
		{
			// Uses the shared www, so Update reports this download's progress too.
			www = new WWW(url);
			yield return www;

			// On error nothing is written and onfinish is not called.
			if (!string.IsNullOrEmpty(www.error))
			{
				www.Dispose();
				www = null;
				yield break;
			}

			if (www != null)
			{
				File.WriteAllBytes(path, www.bytes);
				www.Dispose();
				www = null;
			}

			if (onfinish != null)
			{
				onfinish.Invoke();
			}
		}

		/// <summary>
		/// 读取缓存图片
		/// </summary>
		/// <returns>The texture.</returns>
		/// <param name="path">Path.</param>
		/// <param name="filename">Filename.</param>
		public Texture2D getTexture(string path, string filename)
		{
			if (!File.Exists(path + filename))
			{
				return null;
			}
			// Only IOException is caught and logged, returning null as for a missing file.
			try
			{
				FileStream fileStream = new FileStream(path + filename, FileMode.Open);
				byte[] bytes = new byte[fileStream.Length];
				fileStream.Read(bytes, 0, (int)fileStream.Length);
				fileStream.Close();

				// LoadImage resizes the texture to the image's own dimensions, so 0 by 0 is only a
				// starting size.
				Texture2D texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
				texture.LoadImage(bytes);

				return texture;
			} 
			catch (IOException e)
			 {
				DebugManager.instance.addLog("getTexture exception: " + e.Message);
				return null;
			}
		}

		public IEnumerator downloadFile(string url, string path, System.Action onfinish = null)
		{
			// Like downloadTexture but with a local request, leaving the shared www and progress
			// reporting untouched.
			WWW www = new WWW(url);

			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				www.Dispose();
				yield break;
			}

			if (www != null)
			{
				File.WriteAllBytes(path, www.bytes);
				www.Dispose();
			}

			if (onfinish != null)
			{
				onfinish.Invoke();
			}
		}
	}
}
