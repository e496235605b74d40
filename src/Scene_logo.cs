/*
 * Plays the logo scene as a chain of coroutines. It hooks UIManager's handlers to the scene-change
 * events, then waits 4 s on the brand cover, one frame, and 4 s on the intro. It then calls
 * AniFadeIn with 2, hides go and starts the main scene. Clicking "intro" starts the main scene at
 * once.
 */
using UnityEngine;
using FenbeNia;
using System.Collections;

public class Scene_logo : MonoBehaviour
{
	#region // variable ----------
	public GameObject pnlBrandCover;
	public GameObject go;

	enum State
	{
		none,
		brand, // 브랜드 커버 연출
		intro, // 인트로 연출
	}
	State state = State.none;
	int idx = 0;
	#endregion

	#region // func -----
	void Start()
	{
		Init();
		InitUI();
	}

	void Init()
	{
		BCSceneManager.Instance.SceneChageStart	+= PrinoToSingletonNewGameObject<UIManager>.Instance.OnSceneChangeStart;
		BCSceneManager.Instance.SceneChageEnd		+= PrinoToSingletonNewGameObject<UIManager>.Instance.OnSceneChangeEnd;

		StartCoroutine(BrandCoverAni());
	}

	IEnumerator BrandCoverAni()
	{
		yield return new WaitForSeconds(4f);

		StartCoroutine(LoadIntro());
	}

	IEnumerator LoadIntro()
	{
		yield return null;//다음 프레임 call

		StartCoroutine(IntroAni());
	}

	IEnumerator IntroAni()
	{
		yield return new WaitForSeconds(4f);

		StartCoroutine(LoadMain());
	}

	IEnumerator LoadMain()
	{
		// AniFadeIn's return value is used as seconds; if it is the fade's length, stopping 0.1 s
		// early lets go be hidden before the fade finishes.
		yield return new WaitForSeconds(PrinoToSingletonGameObject<UIFramework>.Instance.AniFadeIn(false, 2f) - 0.1f);
		go.SetActive(false);
		PrinoToSingletonNewGameObject<UIManager>.Instance.InitSceneMain();
	}

	void InitUI()
	{

	}

	void OnClick(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);

		if (gui.name == string.Empty)
		{
			return;
		}
		else if (gui.name == "brandCover")
		{

		}
		else if (gui.name == "intro")
		{
			PrinoToSingletonNewGameObject<UIManager>.Instance.InitSceneMain();
		}
		else if (gui.name == string.Empty)
		{

		}
		else if (gui.name.Contains("asdf"))
		{

		}
	}

	void OnDragOver(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);

		if (gui.name == string.Empty)
		{

		}
	}
	#endregion
}
