/*
 * xUnit tests that drive the example scene through FrameLoop frames and simulated taps, then check
 * the pickups on screen, coins, exp, the player's position and the shops. Tests share static
 * instances and the PlayerPrefs file, so parallel runs are turned off. Timers are forced by
 * setting AquariumManager's next times to DateTime.MinValue. A restart is imitated by saving past
 * times and sending OnApplicationPause false.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AquariumTests {
	AquariumManager aquarium => AquariumManager.instance;
	PlayerProperties properties => PlayerProperties.instance;
	(int, int) onScreen => (aquarium.currentPickUps.Count, aquarium.shits.Count);
	Vector3 player => PlayerController.instance.transform.position;

	// The example's scene, both times saved that many seconds ago.
	static void Start(int savedSecondsAgo = 0) {
		// Deleting the file first keeps saved times from an earlier test out of this one.
		PlayerPrefs.DeleteAll();
		if (savedSecondsAgo > 0) Save(savedSecondsAgo);
		AquariumScene.Build();
	}

	static void Save(int secondsAgo) {
		// Both keys hold the same moment, stored as DateTime text.
		PlayerPrefs.SetString("lastPickUpTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
		PlayerPrefs.SetString("lastShitTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
	}

	static void Resume() => FrameLoop.Scene().ForEach(o => o.SendMessage("OnApplicationPause", false));

	static void Run(float seconds) {
		// Fixed 50 ms frames, so Run(0.3f) runs about six frames.
		for (float t = 0; t < seconds; t += 0.05f) FrameLoop.Frame(0.05f);
	}

	// A tap on the screen pixel over a world point, the camera at y 3.
	static void TapAt(Vector3 p) => AquariumScene.Tap(300 + p.x * 100, 200 + p.y * 100);

	static T Row<T>(string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void FoodAndDroppingsAppearOnTheirTimersUpToTen() {
		Start();
		Run(0.3f);
		// The test expects one food and one dropping within 0.3 seconds, with the food already at
		// full scale.
		Assert.Equal((1, 1), onScreen);
		Assert.Equal(Vector3.one, aquarium.currentPickUps[0].transform.localScale);
		for (int i = 0; i < 12; i++) {
			// Both timers are made due at once; twelve rounds would add twelve of each, but the
			// count stops at ten.
			aquarium.nextPickUpTime = aquarium.nextShitTime = DateTime.MinValue;
			Run(0.05f);
		}
		Assert.Equal((10, 10), onScreen);
	}

	[Fact]
	public void RestartAndResumeCatchUpFromTheSavedTimesUpToTen() {
		Start(450);
		Run(0.05f);
		Resume();
		Assert.Equal((5, 4), onScreen);
		for (int i = 0; i < 2; i++) {
			// A time saved 100000 seconds ago makes each resume catch up as far as allowed, and
			// two resumes reach ten of each.
			Save(100000);
			Resume();
		}
		Assert.Equal((10, 10), onScreen);
	}

	[Fact]
	public void TappedFoodIsEatenOnceForItsExp() {
		Start();
		Run(0.3f);
		Food_PickUpBehaviour food = (Food_PickUpBehaviour)aquarium.currentPickUps[0];
		TapAt(food.transform.position);
		// The second tap checks AddPickUp's duplicate guard: the exp is counted once.
		TapAt(food.transform.position);
		Run(4);
		Assert.DoesNotContain(food.gameObject, FrameLoop.Scene());
		Assert.Equal(food.currentFood.exp, GameExpManager.instance.currentExp);
		Assert.StartsWith("contento", PlayerController.instance.currentAnimation);
		GameExpManager.instance.AddExp(100);
		// The food gave 10 or 25 exp, plus 100 makes 110 or 125, both level 2.
		Assert.Equal(2, GameExpManager.instance.currentLevel);
	}

	[Fact]
	public void TappedDroppingPaysTenCoinsAndTwoHappiness() {
		Start();
		Run(0.3f);
		TapAt(aquarium.shits[0].transform.position);
		Run(0.05f);
		Assert.DoesNotContain(FrameLoop.Scene(), o => o.name.StartsWith("Shit"));
		// Starting coins 100 plus 10 from the dropping make 110, with 2 happiness.
		Assert.Equal((110, 2), (properties.currency, properties.happyPoints));
		Assert.Contains("\"+10\"", FrameLoop.List());
	}

	[Theory]
	[InlineData(2, 6.8f)]
	[InlineData(-2.9f, 3)]
	public void TapOnTheWaterOrBesideTheTankMovesThePlayerThere(float x, float y) {
		Start();
		// (2, 6.8) lies inside the tank and (-2.9, 3) beside it; the longer trip, 5.2 units from
		// (0, 2) at speed 3, takes under 2 of the 3 seconds run.
		TapAt(new Vector3(x, y, 0));
		Run(3);
		Assert.Equal(new Vector3(x, y, -0.5f), player);
	}

	[Fact]
	public void ExplorationTakesTheFoodAndBlocksFoodAndMovesButNotCleaning() {
		Start();
		Run(0.3f);
		TapAt(aquarium.currentPickUps[0].transform.position);
		GameObject.Find("Player").SendMessage("OnGoExploration");
		aquarium.nextPickUpTime = DateTime.MinValue;
		TapAt(new Vector3(2, 6.8f, 0));
		TapAt(aquarium.shits[0].transform.position);
		Run(2);
		Assert.DoesNotContain(FrameLoop.Scene(), o => o.name.StartsWith("PickUp"));
		// The player never left its start, yet the dropping still paid its 10 coins.
		Assert.Equal((new Vector3(0, 2, -0.5f), 110), (player, properties.currency));
		GameObject.Find("Player").SendMessage("OnBackFromExploration");
		Run(0.05f);
		// The food timer was left due, so a food appears once the player is back.
		Assert.Single(aquarium.currentPickUps);
	}

	[Fact]
	public void PlaceHolderOpensTheAquariumShopWhereItemsAreBoughtAndPlaced() {
		Start();
		// The spot of place holder 1, so decorations bought now go to id 1.
		TapAt(new Vector3(1.5f, 0.5f, 0));
		Run(0.5f);
		GameObject window = GameObject.Find("AquariumCustomizationWindow");
		// The test expects the window raised to y 275 and the camera lowered to y 1.1.
		Assert.Equal((275, new Vector3(0, 1.1f, -10)), (window.transform.position.y, Camera.main.transform.position));
		AquariumShopItemBehaviour coral = Row<AquariumShopItemBehaviour>("Coral"), castle = Row<AquariumShopItemBehaviour>("Castle");
		Assert.True(coral.isNewIcon.activeSelf);
		Assert.Equal(Color.red, castle.priceTxt.color);
		Assert.Equal("Requires level 2", castle.requiredLevelTxt.text);
		coral.OnBuyAquariumItem();
		castle.OnBuyAquariumItem();
		castle.OnEquipAquariumItem();
		// Coral's 50 leaves 50 coins; the 150-coin Castle is unaffordable, and equipping it while
		// locked changes nothing.
		Assert.Equal((50, coral.currentAquariumItem), (properties.currency, properties.equippedAquariumItems[1]));
		Assert.False(coral.isNewIcon.activeSelf);
		properties.AddCoin(100);
		castle.OnBuyAquariumItem();
		// With 150 coins the Castle is bought and replaces Coral on place holder 1.
		Assert.Equal(castle.currentAquariumItem, properties.equippedAquariumItems[1]);
		window.SendMessage("HideWindow");
		Run(0.5f);
		Assert.Equal((-500, 3), (window.transform.position.y, Camera.main.transform.position.y));
		// The shop rows are gone once the window has hidden.
		Assert.Null(GameObject.Find("Coral"));
	}

	[Fact]
	public void ClothShopDressesOneClothForEachType() {
		Start();
		// Cloth rows exist after one frame because MarketController.Start builds them.
		Run(0.05f);
		ClothShopItemBehaviour cap = Row<ClothShopItemBehaviour>("Cap"), crown = Row<ClothShopItemBehaviour>("Crown");
		Assert.True(cap.isNewIcon.activeSelf);
		Assert.True(Row<ClothShopItemBehaviour>("Glasses").currentCloth.isNew);
		cap.OnBuyCloth();
		crown.OnBuyCloth();
		// Cap costs 40 and Crown 30, leaving 30; the Crown replaced the Cap in type 0.
		Assert.Equal((30, crown.currentCloth), (properties.currency, properties.equippedCloths[0]));
		cap.OnEquipCloth();
		// The Cap is already unlocked, so re-equipping it costs nothing.
		Assert.Equal(cap.currentCloth, properties.equippedCloths[0]);
	}
}
