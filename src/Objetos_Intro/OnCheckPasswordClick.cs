/*
 * On click, sends a checkpass extension request to the SmartFox server with the email typed in the
 * Signin_1 panel and the password from this button's sibling input.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Prime31;

public class OnCheckPasswordClick : MonoBehaviour {

	private void OnClick () {
		ISFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("mail", GameObject.Find ("UI Intro/Camera/Anchor/Panel/Signin/Signin_1/Input/Label").GetComponent<UILabel> ().text);
		sendData.PutUtfString ("pass", this.transform.parent.FindChild ("Input/Label").GetComponent<UILabel> ().text);

		GameObject.Find ("SFSConnection").GetComponent<SmartFoxConnection> ().getSmartFox ().Send (new ExtensionRequest ("checkpass", sendData));
	}
}
