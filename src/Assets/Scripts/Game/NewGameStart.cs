using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NewGameStart : MonoBehaviour {

	/// <summary>
	/// Main adds this component when the game id is 0. It sends a single "loadnew" request with all
	/// eight player slots, the match name, maxround and player 1's icon.
	/// </summary>
	void Start () {
		Game tmpGame = GameObject.Find ("Player").GetComponent<Game> (); //jugadores de una partida
		
		ISFSObject parameters = new SFSObject();
		parameters.PutInt("p1", tmpGame.getPlayerId(1));		//id usuario p1
		parameters.PutInt("p2", tmpGame.getPlayerId(2));		//id usuario p2
		parameters.PutInt("p3", tmpGame.getPlayerId(3));		//id usuario p3
		parameters.PutInt("p4", tmpGame.getPlayerId(4));		//id usuario p4
		parameters.PutInt("p5", tmpGame.getPlayerId(5));		//id usuario p5
		parameters.PutInt("p6", tmpGame.getPlayerId(6));		//id usuario p6
		parameters.PutInt("p7", tmpGame.getPlayerId(7));		//id usuario p7
		parameters.PutInt("p8", tmpGame.getPlayerId(8));		//id usuario p8
		parameters.PutUtfString("name", tmpGame.GetName());    //name
		parameters.PutInt("maxround", tmpGame.GetMaxRound());	//turns
		parameters.PutInt ("icon", tmpGame.getPlayer(1).GetIcon());		// player icon
		// The notification texts are localized here, in the sending client's language, before they
		// go to the server.
		parameters.PutUtfString("message", Language.Get ("HD_PUSH_NEW_MES"));
		parameters.PutUtfString("title", Language.Get ("HD_PUSH_NEW_TITL"));
		parameters.PutUtfString("subtitle", Language.Get ("HD_PUSH_NEW_SUB"));

		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadnew",parameters));
	}
}
