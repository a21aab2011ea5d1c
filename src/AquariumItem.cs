/*
 * Shop data for an aquarium decoration, with its price and required level.
 */
using UnityEngine;

[System.Serializable]
public class AquariumItem {
	public string nameKey;
	public Sprite itemSprite;
	public bool isNew;
	public int price;
	public int requireLevel;
}
