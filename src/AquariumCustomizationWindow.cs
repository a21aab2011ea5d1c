/*
 * Slides the aquarium shop panel in from below and out again, and moves the main camera along with
 * it. MarketController is told each time the shop opens or closes.
 */
using UnityEngine;
using DG.Tweening;

public class AquariumCustomizationWindow : WindowBaseBehaviour {

	public override void ShowWindow ()
	{	
		// Tweens on this transform are killed first, so a half-finished show or hide slide cannot
		// keep running against the new one.
		DOTween.Kill (transform);
		transform.localPosition = new Vector3(transform.localPosition.x, -1500,transform.localPosition.z);
		GetComponent<RectTransform>().DOAnchorPosY(275,0.25f).SetEase(Ease.Linear);
		Camera.main.transform.DOMoveY(1.1f,0.15f).SetDelay(0.15f);
		Camera.main.transform.DOMoveX(0,0.15f).SetDelay(0.3f);

        MarketController.instance.OnOpenAquariumShop();
	}

	public override void HideWindow ()
	{
        DOTween.Kill(transform);
        GetComponent<RectTransform>().DOAnchorPosY(-500, 0.25f).SetEase(Ease.Linear);
        Camera.main.transform.DOMoveY(3, 0.15f);

        MarketController.instance.OnCloseAquariumShop();
    }
}
