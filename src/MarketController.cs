/*
 * Runs the shop: it holds the food, decoration and cloth catalogues, builds a row from a prefab
 * for each entry, and spends PlayerProperties coins on purchases. Cloth rows are built once in
 * Start. Decoration rows are built each time the shop opens and destroyed when it closes. A place
 * holder tap records its id and shows the customization window, and later decoration purchases or
 * selections equip onto that id.
 */
using System.Collections.Generic;
using UnityEngine;

public class MarketController : MonoBehaviour {

	public static MarketController instance;

	public List<FoodItem> foods;
	public List<AquariumItem> aquariumItems;
	public List<ClothItem> clothItems;

	public AquariumCustomizationWindow aquariumCustomizationWindow;
	public Transform aquariumItemsList;
	public GameObject aquariumShopItemPrefab;
	public Transform clothItemsList;
	public GameObject clothShopItemPrefab;

	public int currentClothType;
	public int currentPlaceHolderId;

	void Awake(){
		instance = this;
	}

	void Start(){
		foreach (ClothItem cloth in clothItems) {
			CreateRow (clothShopItemPrefab, clothItemsList, cloth.nameKey).GetComponent<ClothShopItemBehaviour> ().Initialize (cloth);
		}
	}

	GameObject CreateRow(GameObject prefab, Transform list, string rowName){
		GameObject row = Instantiate (prefab, list);
		// Rows are named after the item's nameKey, which is how GameObject.Find reaches them, as
		// the tests do.
		row.name = rowName;
		return row;
	}

	public FoodItem GetRandomFood(){
		// The int form of Random.Range excludes the max, so the index covers the whole list; an
		// empty list throws on the indexer.
		return foods [Random.Range (0, foods.Count)];
	}

	public void OnClickPlaceHolder(int id){
		currentPlaceHolderId = id;
		aquariumCustomizationWindow.ShowWindow ();
	}

	public void OnOpenAquariumShop(){
		foreach (AquariumItem item in aquariumItems) {
			CreateRow (aquariumShopItemPrefab, aquariumItemsList, item.nameKey).GetComponent<AquariumShopItemBehaviour> ().Initialize (item);
		}
	}

	public void OnCloseAquariumShop(){
		// Destroy waits for the frame's end, so the rows stay under the list until then.
		foreach (Transform row in aquariumItemsList) {
			Destroy (row.gameObject);
		}
	}

	/// <summary>
	/// Nothing is spent when coins fall short, and an exact balance is enough: 50 coins buy the
	/// 50-coin Coral and leave 0.
	/// </summary>
	bool Pay(int price){
		if (PlayerProperties.instance.currency < price) {
			return false;
		}
		PlayerProperties.instance.AddCoin (-price);
		return true;
	}

	public void OnBuyAquariumItem(AquariumItem item, bool equip){
		if (Pay (item.price)) {
			PlayerProperties.instance.UnlockAquariumItem (item);
			if (equip) {
				OnSelectAquariumItem (item);
			}
		}
	}

	public void OnSelectAquariumItem(AquariumItem item){
		// Selecting a locked item does nothing; a purchase unlocks before it selects, so a paid
		// purchase with equip set always equips.
		if (PlayerProperties.instance.IsAquariumItemUnlocked (item)) {
			PlayerProperties.instance.EquipAquariumItem (currentPlaceHolderId, item);
		}
	}

	public void OnBuyCloth(ClothItem cloth, bool equip){
		if (Pay (cloth.price)) {
			PlayerProperties.instance.UnlockCloth (cloth);
			if (equip) {
				OnSelectCloth (cloth);
			}
		}
	}

	public void OnSelectCloth(ClothItem cloth){
		if (PlayerProperties.instance.IsClothUnlocked (cloth)) {
			PlayerProperties.instance.EquipCloth (cloth);
		}
	}
}
