/*
 * Shop data for a cloth; clothType is the slot it fills when equipped.
 */
using UnityEngine;

[System.Serializable]
public class ClothItem {
	public string nameKey;
	public Sprite clothSprite;
	public int clothType;
	public bool isNew;
	public int price;
	public int requireLevel;
}
