/*
 * Switches the sign-in panel to password entry, then sends a sendmail request with the typed email
 * and the saved language.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class OnSendNewMailClick : MonoBehaviour {

	private void OnClick () {
		// Text without an "@" is ignored: there is no state change and no request.
		if (this.transform.parent.FindChild ("Input/Label").GetComponent<UILabel> ().text.Contains ("@")) {
			GameObject.Find ("UI Intro/Camera/Anchor/Panel").GetComponent<SigninController> ().DrawNewState (SigninController.SigninState.EnterPassword);

			ISFSObject sendData = new SFSObject ();
			sendData.PutUtfString ("mail", this.transform.parent.FindChild ("Input/Label").GetComponent<UILabel> ().text);
			sendData.PutUtfString ("lang", PlayerPrefs.GetString ("language"));

			GameObject.Find ("SFSConnection").GetComponent<SmartFoxConnection> ().getSmartFox ().Send (new ExtensionRequest ("sendmail", sendData));
		}
	}
}
