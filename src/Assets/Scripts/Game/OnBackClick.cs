/*
 * Back button: outside the game scene it loads destination at once. In the game scene it shows a
 * warning popup while ButtonPass is shown, and otherwise returns the tiles first and then loads.
 */
using UnityEngine;
using System.Collections;

public class OnBackClick : MonoBehaviour {

	public string destination = "UserMenu";
	
	void OnClick() {
		if (Application.loadedLevelName == "game") {

			Game game = GameObject.Find ("Main").GetComponent<Game>();

			if (GameObject.Find("1stButton").transform.FindChild("ButtonPass").gameObject.activeSelf){

				// The first existing notification is destroyed before the new one is added.
				if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount>0){
					Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
				}

				GameObject currentPopup = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
				currentPopup.GetComponent<PopUpConfiguration>().ShowPopUp(4, Language.Get ("HD_WARN_GOBACK"), string.Empty);

			}
			else {
				StartCoroutine("DevolverLasFichas");
			}
		}
		else {
			Application.LoadLevel(destination);
		}
	}

	IEnumerator DevolverLasFichas() {
		
		// Yielding on the coroutine started on Player's Game waits for DespawnAllTiles to finish
		// before the scene changes.
		yield return GameObject.Find ("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		Application.LoadLevel(destination);
	}

}
