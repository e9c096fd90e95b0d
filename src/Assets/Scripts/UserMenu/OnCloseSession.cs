/*
 * When clicked, notifies the server with "closesession" if a player id is stored, then erases
 * every PlayerPrefs key and loads the introduction_return scene.
 */
using UnityEngine;

public class OnCloseSession : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		if (PlayerPrefs.HasKey("playId")) {
			SmartFoxConnection connection = (SmartFoxConnection) GameObject.Find("SFSConnection").GetComponent("SmartFoxConnection");
			Sfs2X.Entities.Data.ISFSObject inObj = new Sfs2X.Entities.Data.SFSObject ();
			inObj.PutInt("usuario", PlayerPrefs.GetInt("playId"));
			connection.getSmartFox ().Send (new Sfs2X.Requests.ExtensionRequest ("closesession", inObj));
		}
		// This runs after the request is built, because the id is read from PlayerPrefs. It also
		// wipes the settings saved by OnSaveConfig.
		PlayerPrefs.DeleteAll ();
		Application.LoadLevel ("introduction_return");
	}
}
