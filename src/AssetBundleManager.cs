using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads the asset bundles (from the cache when that version is there) and keeps them loaded by name, e.g.
/// "boy0", for UIManager.LoadAsset. Lives across scene changes.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
	#region // variable ----------
	public delegate void OnDownLoadProgress(float progress, int doneCount, int totalCount);
	public delegate void OnDownLoadNotification(bool isSuccess);

	public OnDownLoadProgress downloadProgress;
	public OnDownLoadNotification downloadComplete;

	/// <summary>
	/// Loaded bundles by name (the file name of the url without ".assetBundle").
	/// </summary>
	public readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
	#endregion

	#region // func ---------
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Downloads urls[i] at versions[i] one after another. downloadProgress follows each bundle with (done / total,
	/// done, total); downloadComplete is called once: false at the first failure, else true after the last bundle.
	/// </summary>
	public void assetBundleRequestArray(string[] urls, int[] versions)
	{
		StartCoroutine(RequestArray(urls, versions));
	}

	IEnumerator RequestArray(string[] urls, int[] versions)
	{
		for (int i = 0; i < urls.Length; i++)
		{
			WWW www = WWW.LoadFromCacheOrDownload(urls[i], versions[i]);
			yield return www;
			if (www.error != null)
			{
				Debug.LogError(urls[i] + " : " + www.error);
				downloadComplete(false);
				yield break;
			}
			bundles[Path.GetFileNameWithoutExtension(urls[i])] = www.assetBundle;
			downloadProgress((float)(i + 1) / urls.Length, i + 1, urls.Length);
		}
		downloadComplete(true);
	}
	#endregion
}
