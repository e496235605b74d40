using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scene stack. Scenes are named after the UIManager.Scene members and each one keeps the
/// popup layers opened on it. The back key ends the top layer of the current scene, else returns
/// to the scene below.
/// </summary>
public class BCSceneManager : Singleton<BCSceneManager>
{
	#region // variable ----------
	public enum ACTION
	{
		ACTION_PUSH,		// 현재 씬 위에 로드, POP 때 다시 로드
		ACTION_PUSHFORADD,	// 추가 로드, 현재 씬은 비활성으로 남고 POP 때 다시 활성
		ACTION_REPLACE,		// 맨 위 씬 교체
		ACTION_POP,
		ACTION_POPFORNAME,	// 그 씬이 맨 위가 될 때까지 POP
		ACTION_INSERT,		// base 씬 위를 모두 버리고 PUSH
	}

	class SceneInfo
	{
		public string name;
		public GameObject root;
		public List<BCLayer> layers = new List<BCLayer>();
	}

	List<SceneInfo> scenes = new List<SceneInfo>();

	public System.Action<string> SceneChageStart;
	public System.Action<string> SceneChageEnd;

	SceneInfo Top { get { return scenes[scenes.Count - 1]; } }

	/// <summary>
	/// The scene on top and its root object (named after the scene).
	/// </summary>
	public string CurrentSceneName { get { return Top.name; } }
	public GameObject CurrentScene { get { return Top.root; } }
	#endregion

	#region // func ----------
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (scenes.Count > 0 && Input.GetKeyDown(KeyCode.Escape))
		{
			// Layers closed some other way (deactivated or destroyed) are dropped first.
			List<BCLayer> layers = Top.layers;
			layers.RemoveAll(l => !l || !l.gameObject.activeInHierarchy);

			if (layers.Count > 0)
			{
				layers[layers.Count - 1].EndLayer();
			}
			else if (scenes.Count > 1)
			{
				ChangeScene(ACTION.ACTION_POP, null, null);
			}
		}
	}

	/// <summary>
	/// Runs one scene change; name is the scene to load (or to return to for POPFORNAME) and
	/// baseName the scene that INSERT keeps.
	/// </summary>
	public void ChangeScene(ACTION action, string name, string baseName)
	{
		// Entries below this index stay on the stack.
		int keep = scenes.Count;
		if (action == ACTION.ACTION_POP || action == ACTION.ACTION_REPLACE)
		{
			keep = System.Math.Max(0, scenes.Count - 1);
		}
		else if (action == ACTION.ACTION_POPFORNAME)
		{
			keep = scenes.FindLastIndex(s => s.name == name) + 1;
		}
		else if (action == ACTION.ACTION_INSERT)
		{
			keep = scenes.FindLastIndex(s => s.name == baseName) + 1;
		}

		bool back = action == ACTION.ACTION_POP || action == ACTION.ACTION_POPFORNAME;
		if (back)
		{
			name = scenes[keep - 1].name;
		}

		if (SceneChageStart != null)
		{
			SceneChageStart(name);
		}

		List<SceneInfo> dropped = scenes.GetRange(keep, scenes.Count - keep);
		scenes.RemoveRange(keep, scenes.Count - keep);

		if (back && Top.root)
		{
			// The scene below is still loaded (the ones above were added to it): show it again.
			foreach (SceneInfo s in dropped)
			{
				Destroy(s.root);
			}
			Top.root.SetActive(true);
		}
		else
		{
			// The new scene is on top while it loads, so its objects see it there.
			if (action == ACTION.ACTION_PUSHFORADD)
			{
				Top.root.SetActive(false);
			}
			if (!back)
			{
				scenes.Add(new SceneInfo { name = name });
			}
			SceneManager.LoadScene(name, action == ACTION.ACTION_PUSHFORADD ? LoadSceneMode.Additive : LoadSceneMode.Single);
			Top.root = GameObject.Find(name);
		}

		if (SceneChageEnd != null)
		{
			SceneChageEnd(name);
		}
	}

	/// <summary>
	/// Puts the layer on top of the current scene's layers (again, if it is already there).
	/// </summary>
	public void AddLayerForCurrentScene(BCLayer layer)
	{
		Top.layers.Remove(layer);
		Top.layers.Add(layer);
	}

	public void RemoveLayer(BCLayer layer)
	{
		foreach (SceneInfo s in scenes)
		{
			s.layers.Remove(layer);
		}
	}

	public bool IsContainsScene(string sceneName)
	{
		return scenes.Exists(s => s.name == sceneName);
	}

	public int SceneCount()
	{
		return scenes.Count;
	}
	#endregion
}
