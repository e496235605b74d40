using UnityEngine;
using FenbeNia;
using XMLTable;

/// <summary>
/// Keeps the popup on the scene's layer stack, so closing the layer also closes the popup.
/// </summary>
public class Layer_PrinotoPopup : BCLayer
{
	public void OnEnable()
	{
		// The layer is registered every time it is enabled, not only once.
		BCSceneManager.Instance.AddLayerForCurrentScene(this);
	}

	void Start()
	{

	}

	void Update()
	{

	}

	#region --------------------------------------------------------------
	// laye과 Popup간 호환성 유지가 필요한 부분만
	// 바로 팝업 닫기 만
	public override void EndLayer()
	{
		base.EndLayer();

		// 팝업닫기 처리만 하면 됨
		PrinoToSingletonGameObject<UIFramework>.Instance.ClosePopup();
	}
	#endregion
}
