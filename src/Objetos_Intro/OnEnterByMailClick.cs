/*
 * On click, moves the sign-in panel to its email entry state.
 */
using UnityEngine;

public class OnEnterByMailClick : MonoBehaviour {

	private void OnClick () {
		GameObject.Find("UI Intro/Camera/Anchor/Panel").GetComponent<SigninController>().DrawNewState(SigninController.SigninState.EnterEmail);
	}
}
