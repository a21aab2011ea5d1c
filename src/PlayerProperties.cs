/*
 * Holds the player's coins, happiness and which shop items are unlocked and equipped;
 * MarketController reads and changes these through its methods. Unlocked items sit in lists and
 * are matched by reference. Equipped ones sit in dictionaries keyed by place holder id or cloth
 * type, so equipping into a taken key replaces the item there.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerProperties : MonoBehaviour {

	public static PlayerProperties instance;

	public int currency;
	public int happyPoints;

	public List<AquariumItem> unlockedAquariumItems;
	public List<ClothItem> unlockedCloths;
	// By place holder id and by cloth type.
	public Dictionary<int, AquariumItem> equippedAquariumItems = new Dictionary<int, AquariumItem> ();
	public Dictionary<int, ClothItem> equippedCloths = new Dictionary<int, ClothItem> ();

	void Awake(){
		instance = this;
	}

	public int GetExpForFood(FoodItem food){
		return food.exp;
	}

	public void AddCoin(int coins){
		// Negative amounts spend; nothing here stops the balance going below zero, so
		// MarketController.Pay checks first.
		currency += coins;
	}

	public void AddHappyPoints(int points){
		happyPoints += points;
	}

	public bool IsAquariumItemUnlocked(AquariumItem item){
		return unlockedAquariumItems.Contains (item);
	}

	public bool IsAquariumItemEquipped(AquariumItem item){
		// Scans every slot, so this is true when the item is equipped on any place holder.
		return equippedAquariumItems.ContainsValue (item);
	}

	public void UnlockAquariumItem(AquariumItem item){
		unlockedAquariumItems.Add (item);
	}

	public void EquipAquariumItem(int placeHolderId, AquariumItem item){
		// Overwrites whatever that place holder held, e.g. Castle replacing Coral on id 1.
		equippedAquariumItems [placeHolderId] = item;
	}

	public void UnlockCloth(ClothItem cloth){
		unlockedCloths.Add (cloth);
	}

	public void EquipCloth(ClothItem cloth){
		// Cap then Crown, both type 0, leave only Crown equipped.
		equippedCloths [cloth.clothType] = cloth;
	}

	public bool IsClothUnlocked(ClothItem cloth){
		return unlockedCloths.Contains (cloth);
	}

	public bool IsClothEquipped(ClothItem cloth){
		return equippedCloths.ContainsValue (cloth);
	}
}
