/*
 * Numbers a decoration slot; AquariumScene gives ids 0 and 1.
 */
using UnityEngine;

public class PlaceHolderBehaviour : MonoBehaviour {
	public int id;
}
