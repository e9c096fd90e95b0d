/*
 * On start, sends the server a "loadold" extension request carrying the game id from the Main
 * object's Game and the player id saved in PlayerPrefs.
 */
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;

public class LoadOldGame : MonoBehaviour {

	public string checkUserURL;

	void Start () {
		Game game = GameObject.Find ("Main").GetComponent<Game>();
		int gameId = game.GetId();		                                //gameid
		ISFSObject parameters = new SFSObject();
		parameters.PutInt("partida", gameId);
		parameters.PutInt("player", PlayerPrefs.GetInt("playId"));

		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadold",parameters));

	}

}
