/*
 * Reloads the user menu scene when clicked, so its games list is requested again.
 */
using UnityEngine;

public class OnMenuActualizarClick : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel("userMenu");
	}
}
