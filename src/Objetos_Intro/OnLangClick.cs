/*
 * Saves the language this button's name selects, relabels the sign-in panel, moves to the
 * Facebook-or-email state and shows a welcome pop-up.
 */
using UnityEngine;

public class OnLangClick : MonoBehaviour {

	private void OnClick () {
		// The characters after the first five of the object's name pick the language; int.Parse
		// throws if they are not a number, and any number outside 0 to 3 falls back to EN.
		int index = int.Parse (transform.name.Substring (5));
		switch(index) {
			case 0:
			PlayerPrefs.SetString ("language", "EN");
			break;
		case 1:
			PlayerPrefs.SetString ("language", "ES");
			break;
		case 2:
			PlayerPrefs.SetString ("language", "FR");
			break;
		case 3:
			PlayerPrefs.SetString ("language", "EU");
			break;
		default:
			PlayerPrefs.SetString ("language", "EN");
			break;
		}
		GameObject.Find ("UI Intro/Camera/Anchor/Panel").GetComponent<SigninController> ().UpdateLanguage ();
		GameObject.Find("UI Intro/Camera/Anchor/Panel").GetComponent<SigninController>().DrawNewState(SigninController.SigninState.FacebookOrEmail);

		if(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.childCount>0)
			Destroy (GameObject.Find ("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.GetChild (0).gameObject);
		GameObject prefabPopUp = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
		prefabPopUp.GetComponent<PopUpConfiguration> ().ShowPopUp (0, Language.Get ("HD_WARN_WELCOME"), string.Empty);
	}
}
