/// <summary>
/// Marks a pickup as a dropping; it carries no data beyond its type.
/// </summary>
public class Shit_PickUpBehaviour : PickUpBehaviour {

	public void Initialize(){
		type = PickUpType.Shit;
	}
}
