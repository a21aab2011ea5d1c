/*
 * Spawns food pickups and droppings in the aquarium on randomized timers, each with a cap of ten.
 * Taking them pays out experience, coins and happy points, and floating text shows the amounts.
 * Start runs a catch-up pass for time spent away, and the AquariumBehaviour coroutine then polls
 * every frame. The catch-up pass is repeated on resume from pause. The times of the last pickup
 * and dropping are stored in PlayerPrefs, which links the take handlers to the catch-up methods.
 * Both spawners share one creation counter, which is used for object names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class AquariumManager : MonoBehaviour {

	#region variables
	/// <summary>
	/// Set in Awake, so the last AquariumManager to wake is the one other scripts reach.
	/// </summary>
	public static AquariumManager instance;

	public RectTransform inGamePanel;

	public List<PickUpBehaviour> currentPickUps;
	public List<PickUpBehaviour> shits;

	public const int maxPickUpCount = 10;

	public float minTimeForNextPickUp;
	public float maxTimeForNextPickUp;
	public DateTime lastPickUpTime;
	/// <summary>
	/// Until a catch-up or spawn sets it, this keeps the DateTime default, so the first poll
	/// outside exploration spawns at once.
	/// </summary>
	public DateTime nextPickUpTime;

	public GameObject pickupPrefab;
	public GameObject shitPrefab;
	/// <summary>
	/// Shared by pickups and droppings, so names such as PickUp_0 and Shit_1 never reuse a number
	/// between the two kinds.
	/// </summary>
	public int pickUpCreatedCount;

	public const int maxShitCount = 10;

	public float minTimeForNextShit;
	public float maxTimeForNextShit;
	public DateTime lastShitTime;
	public DateTime nextShitTime;

	public GameObject addCoinsTxtPrefab;
	public GameObject addExpTxtPrefab;

	public Canvas mCanvas;

	#endregion

	#region Properties
	public bool canCreateMorePickUps{
		get{
			// Both conditions must hold: the scheduled time has passed and fewer than ten pickups
			// exist.
			return UnbiasedTime.Instance.Now() > nextPickUpTime && currentPickUps.Count < maxPickUpCount;
		}
	}

	public bool canCreateMoreShits{
		get{
			return UnbiasedTime.Instance.Now() > nextShitTime && shits.Count < maxShitCount;
		}
	}
	#endregion

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		pickUpCreatedCount = 0;
		// The list is replaced before the catch-up calls, so pickups created during catch-up land
		// in this new list.
		currentPickUps = new List<PickUpBehaviour> ();
		CreatePickUpsAfterSomeTime ();
		CreateShitsAfterSomeTime ();
		StartCoroutine ("AquariumBehaviour");
	}

	public void OnPickUpTaken(PickUpBehaviour pb){
		currentPickUps.Remove (pb);

		GameObject addExpTxt = Instantiate (addExpTxtPrefab, inGamePanel.transform);
		// The cast assumes every entry in currentPickUps carries a Food_PickUpBehaviour, as
		// CreatePickUp guarantees. The pickup object itself is not destroyed here.
		addExpTxt.GetComponent<Text> ().text = "+" + PlayerProperties.instance.GetExpForFood (((Food_PickUpBehaviour)pb).currentFood);
		addExpTxt.transform.position = pb.transform.position + new Vector3 (0, 2, 0);
		// The happy animation plays only when the last pickup is eaten, with either variant chosen
		// at even odds.
		if (currentPickUps.Count == 0) {
			PlayerController.instance.PlayAnimation (UnityEngine.Random.value > 0.5f? "contento_1":"contento_2", false, false);
		}

		lastPickUpTime = UnbiasedTime.Instance.Now ();
		// The stored string is what CreatePickUpsAfterSomeTime parses later to count elapsed time.
		PlayerPrefs.SetString ("lastPickUpTime", lastPickUpTime.ToString());
	}

	public void OnTakeShit(PickUpBehaviour shit){
		shits.Remove (shit);
		Destroy (shit.gameObject);

		// Each dropping cleared pays a fixed 10 coins and 2 happy points.
		PlayerProperties.instance.AddCoin (10);

		GameObject addCoinTxt = Instantiate (addCoinsTxtPrefab, inGamePanel.transform);
		addCoinTxt.GetComponent<Text> ().text = "+" + 10;
		// Destroy takes effect at the end of the frame, so the dropping's position is still
		// readable here.
		addCoinTxt.transform.position = shit.transform.position + new Vector3 (0, 1, 0);
			
		lastShitTime = UnbiasedTime.Instance.Now ();
		PlayerPrefs.SetString ("lastShitTime", lastShitTime.ToString());

		PlayerProperties.instance.AddHappyPoints (2);
	}

	public IEnumerator AquariumBehaviour(){
		while (true) {
			// Nothing spawns while the player is exploring. The timers simply wait until the
			// player returns.
			if (PlayerController.instance.State != PlayerController.PlayerState.Exploration) {
				if (canCreateMorePickUps) {
					CreatePickUp ();
				}
				if (canCreateMoreShits) {
					CreateShit ();
				}
			}
			yield return null;
		}
	}

	public void CreatePickUp(bool useTime = true){
		if (useTime) {
			// For example, with min 30 and max 60, the next spawn lands 30 to 60 whole seconds
			// from now. A call with useTime false leaves the schedule alone.
			nextPickUpTime = UnbiasedTime.Instance.Now () + new TimeSpan(0, 0, Mathf.RoundToInt (UnityEngine.Random.Range (minTimeForNextPickUp, maxTimeForNextPickUp)));
		}
		Vector3 p = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), UnityEngine.Random.Range(1.5f, 6.0f),-1f);
		GameObject d = Instantiate (pickupPrefab, p, Quaternion.identity);
		d.name = "PickUp_" + pickUpCreatedCount;

		pickUpCreatedCount++;

		PickUpBehaviour pb = d.GetComponent<PickUpBehaviour> ();
		((Food_PickUpBehaviour)pb).Initialize (MarketController.instance.GetRandomFood());

		currentPickUps.Add(pb);

		d.transform.localScale = Vector3.zero;
		Vector3 rotationVector = new Vector3 (0, 0, UnityEngine.Random.Range (0, 180));
		d.transform.localEulerAngles = rotationVector;
		// The pickup sinks 0.5 units and turns a further 90 degrees over 2 seconds, while growing
		// from zero to the prefab's scale in 0.25 seconds.
		d.transform.DOMove (p - Vector3.up * 0.5f, 2).SetEase (Ease.Linear);
		rotationVector.z += 90;
		d.transform.DOLocalRotate (rotationVector, 2, RotateMode.WorldAxisAdd);
		d.transform.DOScale (pickupPrefab.transform.localScale, 0.25f).SetEase(Ease.InCubic);
	}

	public void CreateShit(bool useTime = true){
		if (useTime) {
			nextShitTime = UnbiasedTime.Instance.Now () + new TimeSpan(0, 0, Mathf.RoundToInt (UnityEngine.Random.Range (minTimeForNextShit, maxTimeForNextShit)));
		}
		Vector3 p = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), UnityEngine.Random.Range(-0.65f, 0.25f),-1f);
		GameObject d = Instantiate (shitPrefab, p, Quaternion.identity);
		d.name = "Shit_" + pickUpCreatedCount;

		pickUpCreatedCount++;

		PickUpBehaviour pb = d.GetComponent<PickUpBehaviour> ();
		((Shit_PickUpBehaviour)pb).Initialize ();

		shits.Add (pb);

		d.transform.localScale = Vector3.zero;
		d.transform.DOScale (shitPrefab.transform.localScale, 0.25f).SetEase(Ease.InCubic);
	}

	void OnApplicationPause(bool pause){
		if (pause) {
			PlayerPrefs.SetString ("lastActiveTime", UnbiasedTime.Instance.Now ().ToString());
		} else {
			// The check on MarketController matters because the catch-up calls CreatePickUp, which
			// asks MarketController for a random food.
			if (MarketController.instance != null) {
				CreatePickUpsAfterSomeTime ();
				CreateShitsAfterSomeTime ();
			}
		}
	}

	public void OnGoExploration(){
		// The loop walks backwards, so removing an entry never shifts indices it has yet to visit.
		for (int i = currentPickUps.Count-1; i >= 0 ; i--) {
			Destroy (currentPickUps [i].gameObject);
			currentPickUps.Remove (currentPickUps [i]);
		}
	}

	public void CreatePickUpsAfterSomeTime(){
		
		// With no stored time, as on a first run, there is nothing to catch up. Spawning then
		// falls to the coroutine.
		if (!PlayerPrefs.HasKey ("lastPickUpTime") || PlayerController.instance.State == PlayerController.PlayerState.Exploration) {
			return;
		}
		
		// The saved value is a reference time, but it is parsed into nextPickUpTime, and the
		// elapsed time is counted from it.
		nextPickUpTime = DateTime.Parse (PlayerPrefs.GetString ("lastPickUpTime"));

		TimeSpan timePassed = UnbiasedTime.Instance.Now () - nextPickUpTime;

		int iterations = 0;
		if (timePassed.TotalSeconds > 0) {
			// Each average interval elapsed counts as one missed pickup. For example, min 20 and
			// max 40 give 30 seconds, so 95 seconds gives 3.17, which rounds to 3.
			iterations = Mathf.RoundToInt (((float)timePassed.TotalSeconds)/((minTimeForNextPickUp + maxTimeForNextPickUp) / 2.0f));
			for (int i = 0; i < iterations && currentPickUps.Count < maxPickUpCount; i++) {
				// Only the final iteration, or the one that reaches the cap, sets the schedule.
				// The next spawn time is therefore drawn once, after the batch.
				CreatePickUp (i == (iterations - 1) || currentPickUps.Count == (maxPickUpCount - 1));
				if(currentPickUps.Count >= maxPickUpCount){
					break;
				}
			}
			// Saving now stops a later resume from counting the same gap again.
			PlayerPrefs.SetString ("lastPickUpTime", UnbiasedTime.Instance.Now ().ToString ());
		}
		// This covers gaps shorter than half an interval, such as 10 of 30 seconds, as well as
		// stored times still in the future. In both cases the next spawn is pushed one average
		// interval ahead and that future time is saved.
		if (iterations == 0) {
			nextPickUpTime = UnbiasedTime.Instance.Now () + new TimeSpan (0, 0, Mathf.RoundToInt ((minTimeForNextPickUp + maxTimeForNextPickUp) / 2.0f));
			PlayerPrefs.SetString ("lastPickUpTime", nextPickUpTime.ToString ());
		} 
	}

	public void CreateShitsAfterSomeTime(){
		if (!PlayerPrefs.HasKey ("lastShitTime") || PlayerController.instance.State == PlayerController.PlayerState.Exploration) {
			return;
		}

		nextShitTime = DateTime.Parse (PlayerPrefs.GetString ("lastShitTime"));

		TimeSpan timePassed = UnbiasedTime.Instance.Now () - nextShitTime;

		int iterations = 0;
		if (timePassed.TotalSeconds > 0) {
			iterations = Mathf.RoundToInt (((float)timePassed.TotalSeconds)/((minTimeForNextShit + maxTimeForNextShit) / 2.0f));
			for (int i = 0; i < iterations && shits.Count < maxShitCount; i++) {
				// Unlike the pickup loop, every pass reschedules, so only the last random draw
				// survives.
				CreateShit (true);
				if(shits.Count >= maxShitCount){
					break;
				}
			}
			PlayerPrefs.SetString ("lastShitTime", UnbiasedTime.Instance.Now ().ToString ());
		}
		if (iterations == 0) {
			nextShitTime = UnbiasedTime.Instance.Now () + new TimeSpan (0, 0, Mathf.RoundToInt ((minTimeForNextShit + maxTimeForNextShit) / 2.0f));
			PlayerPrefs.SetString ("lastShitTime", nextShitTime.ToString ());
		} 
	}
}
