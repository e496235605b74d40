/*
 * Runs the asset download screen. On start it registers progress and completion callbacks with the
 * asset bundle manager, requests the bundles, plays the main music and hides the banner until the
 * download ends. While the player waits, pressing "ball" plays a cat voice, lights the paw sprites
 * one by one, shows a random potion and cat line, and drains the ball's _Progress; releasing
 * refills it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FenbeNia;

public class Scene_download : MonoBehaviour
{
	#region // variable ----------
	enum State
	{
		none,
	}
	State state = State.none;

	public Sprite[] spRes;
	public UI2DSprite sp2d;
	public UISlider bar;
	public UILabel lblCnt;
	public MeshRenderer[] ball;
	public UILabel lblCatMent;
	public UILabel lblPotionDesc;
	public Transform trCatpawParent;

	int imageIdx = 0;
	int totalCnt = 0;
	#endregion

	#region // func ---------
	void Start()
	{
		Init();
		InitUI();
	}

	void Update()
	{

	}

	void Init()
	{
		StartDownload(null);
		UIManagerBase<UIManager>.AudioPlayMusic(Constants.mainBGM);
	}

	IEnumerator RotImage()
	{
		while (true)
		{
			yield return new WaitForSeconds(5f);

			sp2d.sprite2D = spRes[imageIdx = Prisalin.GetCircularIdx(imageIdx, false, 0, 4)];
		}
	}

	void InitUI()
	{
		PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner(false);

		ball[0].sortingLayerName = "cat_mesh";
		ball[1].sortingLayerName = "cat_mesh";

		lblCatMent.text = Localization.Get("text0");
	}

	void OnClick(GameObject gui)
	{

	}

	void OnDragOver(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);

		if (gui.name == string.Empty)
		{

		}
	}

	public void OnPress(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);

		if (gui.name == string.Empty)
		{

		}
		else if (gui.name == "ball")
		{
			StartCoroutine(CatpawPress());
			// Cancelling the opposite repeat first keeps press and release from moving _Progress
			// at the same time.
			CancelInvoke("PotionRelease");
			InvokeRepeating("PotionPress", 0f, 0.02f);

			// Random.Range with ints excludes the top, so potionIdx is 0 to 15. Image files are
			// numbered from 1, so index 0 loads download_image1_1.
			int potionIdx = Random.Range(0, 16);
			sp2d.sprite2D = Resources.Load<Sprite>("image/download/download_image1_" + (potionIdx + 1));
			// Toggle reverses the tween on each call, so the description fades one way on press
			// and back on release; presses and releases must pair up.
			lblPotionDesc.GetComponent<TweenAlpha>().Toggle();
			lblPotionDesc.text = PData.potion[potionIdx].tbl.desc;

			// Picks one random string row whose type equals catMent. At least one such row must
			// exist, since ElementAt(0) on an empty result throws.
			var catMents = FenbeNia.XMLTableManager.stringTable.Where(x => x.type == (int)Enums.StringTableType.catMent);
			lblCatMent.text = catMents.ElementAt(Random.Range(0, catMents.Count())).ment;

			// Switching the parent off and on again makes components under it run their disable
			// and enable handlers, restarting whatever they start on enable.
			lblCatMent.transform.parent.gameObject.SetActive(false);
			lblCatMent.transform.parent.gameObject.SetActive(true);
		}
	}

	public void OnRelease(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);

		if (gui.name == string.Empty)
		{

		}
		else if (gui.name == "ball")
		{
			StartCoroutine(CatpawRelease());
			CancelInvoke("PotionPress");
			InvokeRepeating("PotionRelease", 0f, 0.01f);

			lblPotionDesc.GetComponent<TweenAlpha>().Toggle();
		}
	}

	void PotionPress()
	{
		// The check comes before the step, so each call still subtracts 0.05. Draining from 1
		// takes about 20 calls, roughly 0.4 s at 0.02 s each.
		if (ball[1].material.GetFloat("_Progress") <= 0f)
		{
			CancelInvoke("PotionPress");
		}

		ball[1].material.SetFloat("_Progress", ball[1].material.GetFloat("_Progress") - 0.05f);
	}

	void PotionRelease()
	{
		// Mirrors PotionPress but repeats every 0.01 s, so refilling from 0 to 1 takes about half
		// as long.
		if (ball[1].material.GetFloat("_Progress") >= 1f)
		{
			CancelInvoke("PotionRelease");
		}

		ball[1].material.SetFloat("_Progress", ball[1].material.GetFloat("_Progress") + 0.05f);
	}

	IEnumerator CatpawPress()
	{
		string[] catVoices = { "cat_angry", "cat_curious", "cat_gloomy", "cat_soft" };
		UIManager.AudioPlay(catVoices[Random.Range(0, 4)], 0f, true);

		for (int i = 0; i < trCatpawParent.childCount; i++)
		{
			UIManager.AudioPlay("touch_catfoot", 0f, true);
			trCatpawParent.GetChild(i).GetComponent<TweenAlpha>().enabled = false;
			trCatpawParent.GetChild(i).GetComponent<UISprite>().alpha = 1f;
			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator CatpawRelease()
	{
		for (int i = 0; i < trCatpawParent.childCount; i++)
		{
			Prisalin.TweenResetStart(trCatpawParent.GetChild(i).gameObject);
			yield return new WaitForSeconds(0.05f);
		}
	}

	#region // 리소스 다운로드
	void StartDownload(object o)
	{
		AssetBundleManager.Instance.downloadProgress = new AssetBundleManager.OnDownLoadProgress(onDownLoadProgress);
		AssetBundleManager.Instance.downloadComplete = new AssetBundleManager.OnDownLoadNotification(onDownLoadComplete);
		AssetBundleManager.Instance.assetBundleRequestArray(Constants.GetABUrls(), Constants.GetABVersion());
	}

	private void onDownLoadProgress(float progress, int doneCount, int totalCount)
	{
		bar.value = progress;
		lblCnt.text = doneCount + "/" + totalCount;
	}

	private void onDownLoadComplete(bool isSuccess)
	{
		UIManager.onABDownloadComplete(isSuccess);
		PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner(true);
	}
	#endregion
	#endregion // ------------------------------
}
