/*
 * Base class whose subclasses each define how they show and hide.
 */
using UnityEngine;

public abstract class WindowBaseBehaviour : MonoBehaviour {

	public abstract void ShowWindow();

	public abstract void HideWindow();
}
