/*
 * Start only adds GameManager and removes this component. download fetches an assembly, writes it
 * to persistentDataPath, loads it from the downloaded bytes and adds its GameManager type. On
 * failure it shows the error, waits 3 s and starts again through checkUpdate. While www is set,
 * Update shows its progress each frame.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Reflection;

///////////////////////////////////
// 热更新类
///////////////////////////////////
public class HotUpdate : MonoBehaviour
{
	WWW			www;

	void Start()
	{
		gameObject.AddComponent<GameManager>();
		Destroy(this);
	}

	private void checkUpdate()
	{
		StartCoroutine(download());
	}

	private IEnumerator download()
	{
		DownloadPanel.instance.show("正在获取更新信息", 0);
		www = new WWW("http://www.update-host.example/ftp/book.dll");
		// Suspends the coroutine until the request finishes or fails.
		yield return www;
		if (www.error == null)
		{
			DownloadPanel.instance.show("成功获取更新信息", 1);
			FileStream fs = new FileStream(Application.persistentDataPath + "/book.dll", FileMode.Create);
			fs.Write(www.bytes, 0, www.bytes.Length);
			fs.Flush();
			fs.Close();
			// The assembly is loaded from memory, not from the file just written.
			Assembly dassembly = Assembly.Load(www.bytes);
			if (dassembly.GetType("GameManager") != null)
				gameObject.AddComponent(dassembly.GetType("GameManager"));
			Destroy(this);
		}
		else
		{
			DownloadPanel.instance.show("获取更新信息失败(" + www.error + ")，正在重试", 0);
			// Each failure waits 3 s and then starts a new download coroutine.
			yield return new WaitForSeconds(3);
			checkUpdate();
		}
	}

	void Update()
	{
		if (www != null)
		{
			DownloadPanel.instance.show("正在下载更新数据", www.progress);
		}
	}
}
