/// <summary>
/// Food data: exp is what eating this food adds.
/// </summary>
[System.Serializable]
public class FoodItem {
	public string nameKey;
	public int exp;
}
