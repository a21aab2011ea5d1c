/*
 * Turns a pointer click into a game action. The click's screen position becomes a world point, and
 * a 2D raycast finds the collider there. The collider's tag and pickup type then pick the action:
 * collecting food, handing a Shit pickup to AquariumManager, selecting a market slot, or moving
 * the player. Food and movement clicks do nothing while the player is in Exploration.
 */
using UnityEngine;
using UnityEngine.EventSystems;


using DG.Tweening;

public class PlayerInput : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this component without a lookup.
	/// </summary>
	public static PlayerInput instance;
	public Camera gameCamera;
	public Vector3 targetPosition;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	void Start()
	{

	}
	public void OnClick(BaseEventData data)
	{
		Vector3 tapPoint = Camera.main.ScreenToWorldPoint(data.currentInputModule.input.mousePosition);
		// A zero direction turns the cast into a point test that hits only a collider containing
		// tapPoint.
		RaycastHit2D hit = Physics2D.Raycast(tapPoint, Vector2.zero);
		if (hit.collider != null)
		{
			if (hit.collider.gameObject.tag == "pickup")
			{
				PickUpBehaviour p_b = hit.collider.gameObject.GetComponent<PickUpBehaviour>();
				if (p_b.type == PickUpType.Food)
				{
					if((PlayerController.instance.State!=PlayerController.PlayerState.Exploration))
					{
						// The scale punch gives click feedback only when the pickup is actually
						// taken.
						hit.collider.transform.DOPunchScale(Vector3.one * 0.5f, 0.25f, 10, 1);
						PlayerController.instance.AddPickUp(p_b);
					}
					
				}
				else
				if (p_b.type == PickUpType.Shit)
				{
					hit.collider.transform.DOPunchScale(Vector3.one * 0.5f, 0.25f, 10, 1);
					AquariumManager.instance.OnTakeShit(p_b);
				}

			}
			else
			if (hit.collider.tag == "place_holder")
			{
				// The slot id comes from the PlaceHolderBehaviour on the collider's parent, not
				// the collider itself.
				MarketController.instance.OnClickPlaceHolder(hit.collider.transform.parent.GetComponent<PlaceHolderBehaviour>().id);
			}
			else
			{
				if((PlayerController.instance.State!=PlayerController.PlayerState.Exploration))
				PlayerController.instance.OnClickAndGo(hit.point);
			}
		}
		else
		{
			// With no collider hit, hit.point is the zero vector, so the player is sent to the tapped
			// world point instead.
			if((PlayerController.instance.State!=PlayerController.PlayerState.Exploration))
			PlayerController.instance.OnClickAndGo(tapPoint);
		}
	}
}
