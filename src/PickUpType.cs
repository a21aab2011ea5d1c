/// <summary>
/// The kinds a pickup can be, set by each subclass's Initialize.
/// </summary>
public enum PickUpType {
	Food,
	Shit
}
