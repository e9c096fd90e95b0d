/*
 * On click, sends a forgetpass request with the email typed in Signin_1 and the saved language. It
 * then replaces the button text with a localized message and disables the button's UIButton.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class OnForgotPasswordClick : MonoBehaviour {

	private void OnClick () {
		ISFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("mail", GameObject.Find ("UI Intro/Camera/Anchor/Panel/Signin/Signin_1/Input/Label").GetComponent<UILabel> ().text);
		sendData.PutUtfString ("lang",  PlayerPrefs.GetString("language"));

		GameObject.Find ("SFSConnection").GetComponent<SmartFoxConnection> ().getSmartFox ().Send (new ExtensionRequest ("forgetpass", sendData));

		transform.FindChild("LabelPasswordForgotten").GetComponent<UILabel>().text =Language.Get("HD_SIGN_CONT2");
		transform.GetComponent<UIButton>().enabled = false;
	}
}
