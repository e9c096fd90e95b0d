/*
 * Gives up the current game. After Game's DespawnAllTiles coroutine finishes, it sends a giveup
 * request with the player id, the game id and the localized push texts, then hides the pop-up
 * three levels up.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class OnOkeyOptionClick : MonoBehaviour {
	
	void OnClick()
	{
		StartCoroutine("DevolverLasFichas");
	}
	
	private IEnumerator DevolverLasFichas()
	{
		yield return GameObject.Find("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		
		ISFSObject obj = new SFSObject();
		obj.PutInt("player", PlayerPrefs.GetInt("playId"));
		// The tiles are despawned through the Player object, but the game id comes from the Game
		// component on Main.
		obj.PutInt("game", GameObject.Find("Main").GetComponent<Game>().GetId());
		obj.PutUtfString("message", Language.Get("HD_PUSH_GUP_MES"));
		obj.PutUtfString("title", Language.Get("HD_PUSH_GUP_TITL"));
		obj.PutUtfString("subtitle", Language.Get("HD_PUSH_GUP_SUB"));
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("giveup", obj));
		
		transform.parent.parent.parent.gameObject.SetActive(false);
	}
}
