/*
 * Localizes its label and the screen title on start. On click, it asks the server through the
 * SmartFox connection to join a public game for the stored player id.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class OnPublicSelect : MonoBehaviour {

	private void Start()
	{
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PUB");
		transform.parent.parent.parent.FindChild("Titulo/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_TIT1");
	}

	private void OnClick()
	{
		ISFSObject user = new SFSObject();
		user.PutInt("player", PlayerPrefs.GetInt("playId"));
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("joinpublicgame",user));
	}
}
