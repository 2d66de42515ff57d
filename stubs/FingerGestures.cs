// Stand-in for FingerGestures' ScreenRaycaster: what a screen point touches in the scene.
using UnityEngine;

public class ScreenRaycaster : MonoBehaviour
{
	/// <summary>Casts Camera.main's ray through the screen point.</summary>
	public bool Raycast(Vector2 screenPos, out RaycastHit hit)
	{
		return Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit);
	}
}
