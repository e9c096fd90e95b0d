using UnityEngine;

public class OnCloseClick : MonoBehaviour {
	void OnClick () {
		// Re-enabling the GameSettings camera restores input to the screen behind the popup.
		Destroy(GameObject.Find("UI InviteFriends"));
		GameObject.Find("UI GameSettings/Camera").GetComponent<UICamera>().enabled = true; //reactivate the interaction with other parts of the screen
	}
}
