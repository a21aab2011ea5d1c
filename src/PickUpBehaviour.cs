/*
 * Base for tappable pickups; type tells food from droppings.
 */
using UnityEngine;

public class PickUpBehaviour : MonoBehaviour {
	public PickUpType type;
}
