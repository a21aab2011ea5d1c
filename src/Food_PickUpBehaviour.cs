/// <summary>
/// Marks a pickup as food and holds the FoodItem it gives when eaten.
/// </summary>
public class Food_PickUpBehaviour : PickUpBehaviour {

	public FoodItem currentFood;

	public void Initialize(FoodItem food){
		type = PickUpType.Food;
		currentFood = food;
	}
}
