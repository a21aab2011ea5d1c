/*
 * Moves the player. Each Update it swims toward the first queued pickup, or else toward a tapped
 * target, at speed units a second within its own z plane. On reaching a pickup it dequeues it,
 * reports it to AquariumManager, destroys it and adds the food's exp. Going exploring empties the
 * queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public static PlayerController instance;

	public enum PlayerState {
		Idle,
		Exploration
	}

	public PlayerState State;
	public float speed = 3;
	public List<PickUpBehaviour> pickUpsToTake;
	public Vector3 targetPosition;
	public bool goingToTarget;
	public string currentAnimation;

	void Awake(){
		instance = this;
	}

	void Update(){
		// Foods first, in the order tapped, each eaten on reaching it.
		if (pickUpsToTake.Count > 0) {
			PickUpBehaviour pb = pickUpsToTake [0];
			if (SwimTo (pb.transform.position)) {
				pickUpsToTake.RemoveAt (0);
				AquariumManager.instance.OnPickUpTaken (pb);
				Destroy (pb.gameObject);
				// Only Food_PickUpBehaviour may be queued: the cast throws for any other pickup.
				GameExpManager.instance.AddExp (PlayerProperties.instance.GetExpForFood (((Food_PickUpBehaviour)pb).currentFood));
			}
		} else if (goingToTarget) {
			goingToTarget = !SwimTo (targetPosition);
		}
	}

	bool SwimTo(Vector3 p){
		// The target takes the player's z, so a tap at z 0 from a player at z -0.5 ends at z -0.5.
		p.z = transform.position.z;
		transform.position = Vector3.MoveTowards (transform.position, p, speed * Time.deltaTime);
		// Arrival is exact equality, which holds because MoveTowards returns p itself once it is
		// within one frame's step.
		return transform.position == p;
	}

	public void AddPickUp(PickUpBehaviour pb){
		// A food tapped twice is queued once, so it is eaten and counted once.
		if (!pickUpsToTake.Contains (pb)) {
			pickUpsToTake.Add (pb);
		}
	}

	public void OnClickAndGo(Vector3 p){
		targetPosition = p;
		goingToTarget = true;
	}

	public void PlayAnimation(string animationName, bool loop, bool force){
		currentAnimation = animationName;
	}

	public void OnGoExploration(){
		State = PlayerState.Exploration;
		// Queued foods are dropped, so none is eaten while exploring.
		pickUpsToTake.Clear ();
		AquariumManager.instance.OnGoExploration ();
	}

	public void OnBackFromExploration(){
		State = PlayerState.Idle;
	}
}
