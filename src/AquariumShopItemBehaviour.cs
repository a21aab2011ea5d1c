/*
 * Shows one aquarium item in the shop. Initialize fills in the name and image, and UpdateData
 * chooses between the price, a level requirement or the buy button, based on unlock state,
 * currency and player level. The buy and equip buttons pass the item to MarketController and then
 * refresh the row.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using DG.Tweening;

public class AquariumShopItemBehaviour : MonoBehaviour {

	public Text aquariumItemNameTxt;
	public GameObject buyButton;
	public AquariumItem currentAquariumItem;
	public Text priceTxt;
	public Image aquariumItemImage;
	public Text requiredLevelTxt;
	public GameObject selectButton;
	public GameObject isNewIcon;

	public void Initialize(AquariumItem aqItem){
		currentAquariumItem = aqItem;
		// The name text gets nameKey as it is, with no lookup through ScriptLocalization.
		aquariumItemNameTxt.text = currentAquariumItem.nameKey;
		aquariumItemImage.sprite = aqItem.itemSprite;
		aquariumItemImage.SetNativeSize ();
		aquariumItemImage.transform.localScale = Vector3.one*1;
		UpdateData ();
	}

	public void UpdateData(){
		bool itemUnlocked = PlayerProperties.instance.IsAquariumItemUnlocked(currentAquariumItem);

		requiredLevelTxt.gameObject.SetActive(false);
		buyButton.gameObject.SetActive (false);
		isNewIcon.gameObject.SetActive (false);

		// Clearing isNew on currentAquariumItem means that a later UpdateData call on this row
		// hides the badge.
		if (currentAquariumItem.isNew) {
			currentAquariumItem.isNew = false;
			isNewIcon.gameObject.SetActive(true);
		}

		if (!itemUnlocked) {
			priceTxt.text = currentAquariumItem.price.ToString();
			// For example, a price of 200 with 150 currency shows red. The buy button can still
			// appear if the level requirement is met.
			if (PlayerProperties.instance.currency < currentAquariumItem.price) {
				priceTxt.color = Color.red;
			} else {
				priceTxt.color = Color.white;
			}
			// An unmet level requirement hides the buy button and shows the required level
			// instead.
			if (currentAquariumItem.requireLevel > GameExpManager.instance.currentLevel) {
				requiredLevelTxt.text = ScriptLocalization.Get("requiere_nivel") + " " + currentAquariumItem.requireLevel.ToString ();
				requiredLevelTxt.gameObject.SetActive (true);
			} else {
				buyButton.gameObject.SetActive (true);
			}
		} else {
			bool aquariumItemEquipped = PlayerProperties.instance.IsAquariumItemEquipped(currentAquariumItem);
		}
	}

	public void OnBuyAquariumItem(){
		MarketController.instance.OnBuyAquariumItem (currentAquariumItem, true);
		// The refresh runs after the purchase call, so the row reflects the new unlock state and
		// currency.
		UpdateData ();
	}

	public void OnEquipAquariumItem(){
		// Killing the tween first stops quick repeated taps from stacking punch animations on the
		// select button.
		selectButton.transform.DOKill ();
		selectButton.transform.DOPunchScale (new Vector3(0.3f,0.3f,1), 0.25f, 10, 1.0f);
		MarketController.instance.OnSelectAquariumItem (currentAquariumItem);
		UpdateData ();
	}
}
