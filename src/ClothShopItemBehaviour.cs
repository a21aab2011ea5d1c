/*
 * Shows one cloth item in the shop. Initialize sets the name and image, the image at 1.5 times
 * native size, and UpdateData picks price, level requirement or buy button from unlock state,
 * currency and player level. The buy and equip buttons forward to MarketController and then
 * refresh the row.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using DG.Tweening;

public class ClothShopItemBehaviour : MonoBehaviour {

	public Text clothNameTxt;
	public GameObject buyButton;
	public ClothItem currentCloth;
	public Text priceTxt;
	public Image clothImage;
	public Text requiredLevelTxt;
	public GameObject selectButton;
	public GameObject isNewIcon;

	public void Initialize(ClothItem c){
		currentCloth = c;
		clothNameTxt.text = currentCloth.nameKey;
		clothImage.sprite = c.clothSprite;
		clothImage.SetNativeSize ();
		clothImage.transform.localScale = Vector3.one*1.5f;
		UpdateData ();
	}

	public void UpdateData(){
		bool clothUnlocked = PlayerProperties.instance.IsClothUnlocked(currentCloth);

		requiredLevelTxt.gameObject.SetActive(false);
		buyButton.gameObject.SetActive (false);
		isNewIcon.gameObject.SetActive (false);

		// The badge is cleared only while the shop is on this cloth's type. Items of other types
		// keep isNew until their tab is viewed.
		if (currentCloth.isNew && currentCloth.clothType == MarketController.instance.currentClothType) {
			currentCloth.isNew = false;
			isNewIcon.gameObject.SetActive(true);
		}

		if (!clothUnlocked) {
			priceTxt.text = currentCloth.price.ToString();
			// A price above the current currency turns red. For example, a price of 300 with 250
			// currency shows red.
			if (PlayerProperties.instance.currency < currentCloth.price) {
				priceTxt.color = Color.red;
			} else {
				priceTxt.color = Color.white;
			}
			// An unmet level gate wins over the buy button. For example, requireLevel 5 at level 3
			// shows the level text.
			if (currentCloth.requireLevel > GameExpManager.instance.currentLevel) {
				requiredLevelTxt.text = ScriptLocalization.Get("requiere_nivel") + " " + currentCloth.requireLevel.ToString ();
				requiredLevelTxt.gameObject.SetActive (true);
			} else {
				buyButton.gameObject.SetActive (true);
			}
		} else {
			bool clothEquipped = PlayerProperties.instance.IsClothEquipped(currentCloth);
		}
	}

	public void OnBuyCloth(){
		MarketController.instance.OnBuyCloth (currentCloth, true);
		// The refresh after buying updates the price colour, the buttons and the unlock state.
		UpdateData ();
	}

	public void OnEquipCloth(){
		// The previous punch is killed first, so rapid taps restart the animation instead of
		// piling up scale changes.
		selectButton.transform.DOKill ();
		selectButton.transform.DOPunchScale (new Vector3(0.3f,0.3f,1), 0.25f, 10, 1.0f);
		MarketController.instance.OnSelectCloth (currentCloth);
		UpdateData ();
	}
}
