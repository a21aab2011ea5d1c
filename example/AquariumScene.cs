// The start's part of Unity: builds the scene as the Unity scene would hold it.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class AquariumScene {
	/// <summary>
	/// Clears FrameLoop first, so a repeated Build starts from an empty scene with no tweens or
	/// coroutines left over; components Awake as they are added and Start on the first Frame.
	/// </summary>
	public static void Build() {
		FrameLoop.Reset();
		// With the stub camera, screen pixel (300, 500) maps to this position, so a world point
		// (x, y) sits at pixel (300 + 100x, 200 + 100y), the mapping the tests' TapAt uses.
		new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 3, -10);
		// The tank box spans x -2.75 to 2.75 and y -1 to 7; the test tap at x -2.9 falls outside
		// it.
		Box(new GameObject("Tank"), 5.5f, 8).transform.position = new Vector3(0, 3, 0);
		AquariumManager aquarium = new GameObject("AquariumManager").AddComponent<AquariumManager>();
		aquarium.inGamePanel = (RectTransform)new GameObject("InGamePanel", typeof(RectTransform)).transform;
		// Prefabs stay out of the scene; each pickup prefab gets a 0.6 by 0.6 box and the pickup
		// tag.
		aquarium.pickupPrefab = PickUp<Food_PickUpBehaviour>("Food");
		aquarium.shitPrefab = PickUp<Shit_PickUpBehaviour>("Shit");
		aquarium.addCoinsTxtPrefab = FrameLoop.Prefab("AddCoinsTxt", typeof(Text));
		aquarium.addExpTxtPrefab = FrameLoop.Prefab("AddExpTxt", typeof(Text));
		aquarium.minTimeForNextPickUp = 60;
		aquarium.maxTimeForNextPickUp = 120;
		aquarium.minTimeForNextShit = 90;
		aquarium.maxTimeForNextShit = 150;

		new GameObject("Player", typeof(PlayerController)).transform.position = new Vector3(0, 2, -0.5f);
		new GameObject("PlayerInput", typeof(PlayerInput));
		new GameObject("PlayerProperties", typeof(PlayerProperties)).GetComponent<PlayerProperties>().currency = 100;
		new GameObject("GameExpManager", typeof(GameExpManager));

		MarketController market = new GameObject("MarketController").AddComponent<MarketController>();
		foreach (int exp in new[] { 10, 25 }) market.foods.Add(new FoodItem { nameKey = "food" + exp, exp = exp });
		foreach ((string name, int price, int level) in new[] { ("Coral", 50, 1), ("Castle", 150, 2) })
			market.aquariumItems.Add(new AquariumItem { nameKey = name, price = price, requireLevel = level, isNew = name == "Coral", itemSprite = new Sprite() });
		// Cap and Crown share cloth type 0, so equipping one replaces the other; only Crown starts
		// without the new flag.
		foreach ((string name, int type, int price, int level) in new[] { ("Cap", 0, 40, 1), ("Crown", 0, 30, 1), ("Glasses", 1, 60, 2) })
			market.clothItems.Add(new ClothItem { nameKey = name, clothType = type, price = price, requireLevel = level, isNew = name != "Crown", clothSprite = new Sprite() });

		for (int id = 0; id < 2; id++) {
			GameObject holder = new GameObject("PlaceHolder_" + id);
			holder.AddComponent<PlaceHolderBehaviour>().id = id;
			// Holders 0 and 1 sit at x -1.5 and 1.5; each spot keeps local position zero, so it
			// sits at its holder, and its z of -0.5 sorts it ahead of the Tank (z 0) in
			// Physics2D.Raycast, so a tap on it hits the spot.
			holder.transform.position = new Vector3(id * 3 - 1.5f, 0.5f, -0.5f);
			GameObject spot = Box(new GameObject("Spot"), 1, 1);
			spot.tag = "place_holder";
			spot.transform.parent = holder.transform;
		}

		GameObject window = new GameObject("AquariumCustomizationWindow", typeof(RectTransform), typeof(AquariumCustomizationWindow));
		// The window starts at anchored y -500, where the tests expect it back after it hides.
		window.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -500);
		market.aquariumCustomizationWindow = window.GetComponent<AquariumCustomizationWindow>();
		market.aquariumItemsList = new GameObject("AquariumItemsList").transform;
		market.aquariumItemsList.parent = window.transform;
		market.aquariumShopItemPrefab = Row<AquariumShopItemBehaviour>("AquariumShopItem");
		market.clothItemsList = new GameObject("ClothItemsList").transform;
		market.clothShopItemPrefab = Row<ClothShopItemBehaviour>("ClothShopItem");
	}

	static GameObject Box(GameObject o, float width, float height) {
		o.AddComponent<Collider2D>().size = new Vector2(width, height);
		return o;
	}

	static GameObject PickUp<T>(string name) where T : PickUpBehaviour {
		GameObject prefab = Box(FrameLoop.Prefab(name, typeof(T)), 0.6f, 0.6f);
		prefab.tag = "pickup";
		return prefab;
	}

	// A shop row: a child for each GameObject, Text or Image field, named after it.
	static GameObject Row<T>(string name) where T : MonoBehaviour {
		GameObject row = FrameLoop.Prefab(name, typeof(T));
		T behaviour = row.GetComponent<T>();
		// Object is UnityEngine.Object here: a GameObject field gets the child, and a
		// component-typed field gets a new component of that type on the child.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => typeof(Object).IsAssignableFrom(f.FieldType))) {
			GameObject child = new GameObject(f.Name);
			child.transform.parent = row.transform;
			f.SetValue(behaviour, f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType));
		}
		// The children are out of the scene along with the prefab; Instantiate copies them and
		// points the copied fields at the copies.
		return row;
	}

	// A tap at screen pixel x, y, as the EventSystem's trigger hands it to PlayerInput.OnClick.
	public static void Tap(float x, float y) => PlayerInput.instance.OnClick(new BaseEventData { currentInputModule = new BaseInputModule { input = new BaseInput { mousePosition = new Vector2(x, y) } } });

	/// <summary>
	/// Text for the show command: scene listing, player stats, unlocked item names and equipped
	/// items with their place holder ids.
	/// </summary>
	public static string Show() {
		PlayerProperties p = PlayerProperties.instance;
		return FrameLoop.List() + $"\ncoins {p.currency}, happiness {p.happyPoints}, level {GameExpManager.instance.currentLevel}, exp {GameExpManager.instance.currentExp}, animation {PlayerController.instance.currentAnimation}"
			+ "\nunlocked: " + string.Join(", ", p.unlockedAquariumItems.Select(i => i.nameKey).Concat(p.unlockedCloths.Select(c => c.nameKey)))
			+ "\nequipped: " + string.Join(", ", p.equippedAquariumItems.Select(e => $"{e.Value.nameKey} on place holder {e.Key}").Concat(p.equippedCloths.Values.Select(c => c.nameKey)));
	}
}
