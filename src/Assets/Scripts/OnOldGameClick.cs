/*
 * Resumes a listed game. A click plays the clapperboard animation and removes the collider, so it
 * fires only once. After 1.5 seconds, the id, turn, max round and round are copied from this
 * item's Game into the Player object's Game. The server is then asked to load that game's players.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class OnOldGameClick : MonoBehaviour {

	string checkUserURL;

	private void OnClick()
	{
		iTween.RotateTo(transform.FindChild("Posicionador/Claqueta/Sprite (claqueta_capa_1)").gameObject,iTween.Hash("z",0,"time",0.5f));
		// This second rotation starts after 0.2 seconds and calls PlaySound on this object when it
		// begins.
		iTween.RotateTo(transform.FindChild("Posicionador/Claqueta/Sprite (claqueta_capa_1)").gameObject,iTween.Hash("z",10,"delay",0.2f,"onstart","PlaySound","onstarttarget",gameObject));
		Destroy(transform.GetComponent<BoxCollider>());
		StartCoroutine("LoadGame");
	}
	
	private IEnumerator LoadGame()
	{	
		yield return new WaitForSeconds(1.5f);
		
		GameObject.Find("Player").GetComponent<Game>().SetId(transform.GetComponent<Game>().GetId());
		GameObject.Find("Player").GetComponent<Game>().SetTurn(transform.GetComponent<Game>().GetTurn());
		GameObject.Find("Player").GetComponent<Game>().SetMaxRound(transform.GetComponent<Game>().GetMaxRound());
		GameObject.Find("Player").GetComponent<Game>().SetRound(transform.GetComponent<Game>().GetRound());

		int currentId = transform.GetComponent<Game>().GetId();
	
		ISFSObject obj = new SFSObject();
		obj.PutInt("partida",currentId);
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("loadplayers",obj));
		
	}

	private void PlaySound()
	{
		GetComponent<AudioSource>().Play();
	}
}
