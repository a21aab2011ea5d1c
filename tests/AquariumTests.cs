using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AquariumTests {
	AquariumManager aquarium => AquariumManager.instance;
	PlayerController player => PlayerController.instance;
	PlayerProperties properties => PlayerProperties.instance;

	// The example's scene, with the times saved that many seconds ago.
	static void Start(int savedSecondsAgo = 0) {
		PlayerPrefs.DeleteAll();
		Save(savedSecondsAgo);
		AquariumScene.Build();
	}

	static void Save(int secondsAgo) {
		if (secondsAgo == 0) return;
		PlayerPrefs.SetString("lastPickUpTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
		PlayerPrefs.SetString("lastShitTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
	}

	static void Run(float seconds) {
		for (float t = 0; t < seconds; t += 0.05f) FrameLoop.Frame(0.05f);
	}

	// A tap on the screen pixel over a world point.
	static void TapAt(Vector3 p) => AquariumScene.Tap(300 + (p.x - Camera.main.transform.position.x) * 100, 500 + (p.y - Camera.main.transform.position.y) * 100);

	[Fact]
	public void FoodAndDroppingsAppearOnTheirTimersUpToTen() {
		Start();
		Run(0.3f);
		Assert.Single(aquarium.currentPickUps);
		Assert.Single(aquarium.shits);
		Assert.Equal(Vector3.one, aquarium.currentPickUps[0].transform.localScale);
		for (int i = 0; i < 12; i++) {
			aquarium.nextPickUpTime = aquarium.nextShitTime = DateTime.MinValue;
			Run(0.05f);
		}
		Assert.Equal(10, aquarium.currentPickUps.Count);
		Assert.Equal(10, aquarium.shits.Count);
	}

	[Fact]
	public void RestartAndResumeCatchUpFromTheSavedTimesUpToTen() {
		Start(450);
		Run(0.05f);
		Assert.Equal(5, aquarium.currentPickUps.Count);
		Assert.Equal(4, aquarium.shits.Count);
		Save(100000);
		foreach (GameObject o in FrameLoop.Scene()) o.SendMessage("OnApplicationPause", false);
		Assert.Equal(10, aquarium.currentPickUps.Count);
		Assert.Equal(10, aquarium.shits.Count);
	}

	[Fact]
	public void TappedFoodIsEatenOnceForItsExp() {
		Start();
		Run(0.3f);
		Food_PickUpBehaviour food = (Food_PickUpBehaviour)aquarium.currentPickUps[0];
		TapAt(food.transform.position);
		TapAt(food.transform.position);
		Run(4);
		Assert.DoesNotContain(food.gameObject, FrameLoop.Scene());
		Assert.Equal(food.currentFood.exp, GameExpManager.instance.currentExp);
		Assert.StartsWith("contento", player.currentAnimation);
		Assert.True(PlayerPrefs.HasKey("lastPickUpTime"));
		GameExpManager.instance.AddExp(100);
		Assert.Equal(2, GameExpManager.instance.currentLevel);
	}

	[Fact]
	public void TappedDroppingPaysTenCoinsAndTwoHappiness() {
		Start();
		Run(0.3f);
		GameObject shit = aquarium.shits[0].gameObject;
		TapAt(shit.transform.position);
		Run(0.05f);
		Assert.DoesNotContain(shit, FrameLoop.Scene());
		Assert.Equal(110, properties.currency);
		Assert.Equal(2, properties.happyPoints);
		Assert.Contains("\"+10\"", FrameLoop.List());
	}

	[Theory]
	[InlineData(2, 6.8f)]
	[InlineData(-2.9f, 3)]
	public void TapOnTheWaterOrBesideTheTankMovesThePlayerThere(float x, float y) {
		Start();
		TapAt(new Vector3(x, y, 0));
		Run(3);
		Assert.Equal(new Vector3(x, y, -0.5f), player.transform.position);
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
		Assert.Equal(new Vector3(0, 2, -0.5f), player.transform.position);
		Assert.Equal(110, properties.currency);
		GameObject.Find("Player").SendMessage("OnBackFromExploration");
		Run(0.05f);
		Assert.Single(aquarium.currentPickUps);
	}
}
