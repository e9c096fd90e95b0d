/*
 * Chat button with a localized label: in the game scene it waits for the Player's Game to finish
 * DespawnAllTiles before loading chat, and elsewhere it loads chat directly.
 */
using UnityEngine;
using System.Collections;

public class OnChatClick : MonoBehaviour {

	void Start () {
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAME_CHAT");
	}

	void OnClick() {

		if (Application.loadedLevelName == "game") {

			StartCoroutine("DevolverLasFichas");
		}
		else {
			Application.LoadLevel("chat");
		}
	}

	IEnumerator DevolverLasFichas() {
		
		yield return GameObject.Find ("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		Application.LoadLevel("chat");
	}
	
}
