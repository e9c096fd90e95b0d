/*
 * Leaves a game: forces a skip if the pass button is active, waits for Game's DespawnAllTiles
 * coroutine to finish, then loads the user menu.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class OnOkeyBackClick : MonoBehaviour {
	
	void OnClick()
	{
		StartCoroutine("DevolverLasFichas");
	}
	
	private IEnumerator DevolverLasFichas()
	{
		if(GameObject.Find("1stButton").transform.FindChild("ButtonPass").gameObject.activeSelf)
			GameObject.Find("1stButton").transform.FindChild("ButtonPass").GetComponent<OnSkipClick>().ForceSkip();
		yield return GameObject.Find("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		Application.LoadLevel("userMenu");
	}
}
