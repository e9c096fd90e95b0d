using UnityEngine;
using System.Collections;
using Prime31;
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class OnEnterByFaceClick : MonoBehaviour {

	/// <summary>
	/// The UI switches to CheckingLogin before Facebook is called. The flow is read login, then
	/// publish reauthorization, then an email graph request, then createplayer.
	/// </summary>
	private void OnClick() {
		GameObject.Find("Player").GetComponent<PlayerInfo>().SetIsLoading(true);
		GameObject.Find("UI Intro/Camera/Anchor/Panel").GetComponent<SigninController>().DrawNewState(SigninController.SigninState.CheckingLogin);
		// Both handlers remove both subscriptions, so only one of them runs per attempt. Clicking
		// again before a callback arrives subscribes twice.
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;//subscribe to FB sessionOpenEvent
		FacebookManager.loginFailedEvent += loginFailedEvent;//If we fail, shoot the event into the loginFailedEvent
		FacebookAndroid.loginWithReadPermissions(new string[]{"email"}); 
	}


	//after login session stuffs
	//if failed log the error message
	void emailGetterCompletionHandler(string error, object result)//Completion handler for Facebook.graphRequest(the me?fields=email request)
	{
		if (error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Debug.Log(result);
			// The cast throws if the result is not a string-keyed dictionary.
			var dict = (Dictionary<string, object>)result;
			// Only an "email" key sends createplayer. Without one, nothing is sent.
			foreach (KeyValuePair<string,object> pair in dict) {
				if(pair.Key.Equals("email")) {
					string mail = pair.Value.ToString();
					StartCoroutine("CreateNewPlayer", mail);
				}
			}
		}
	}


	private void sessionOpenedEvent()//Session opened, remove the login listeners and reauthorize with publish permission
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;

		Debug.Log("Successfully logged in to Facebook");

		reauthorizewithPublish();
	}

	private void loginFailedEvent(P31Error error)//if login failed shoot a Debug and remove the callbacks
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;

		Debug.Log("Facebook login failed: " + error);
	}

	/// <summary>
	/// To get the email I need publish_actions permissions. To reauthorize me
	/// </summary>
	private void reauthorizewithPublish()
	{
		// These are separate handlers because the login handlers were already removed, and a
		// successful reauthorization raises sessionOpenedEvent again.
		FacebookManager.sessionOpenedEvent += reauthSucceededEvent;
		FacebookManager.loginFailedEvent += reauthFailedEvent;
		FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
	}


	private void reauthSucceededEvent()
	{
		FacebookManager.sessionOpenedEvent -= reauthSucceededEvent;
		FacebookManager.loginFailedEvent -= reauthFailedEvent;


		Debug.Log("Successfully reauthorized with publish permissions");
		
		//HAGO LO QUE QUIERO CON LOS PERMISOS DADOS
		Facebook.instance.graphRequest("me?fields=email", HTTPVerb.GET, emailGetterCompletionHandler);
	}

	/// <summary>
	/// To get the email I need publish_actions permissions.
	/// If fails publish actions permissions. Error message
	/// </summary>
	private void reauthFailedEvent(P31Error error)
	{
		FacebookManager.sessionOpenedEvent -= reauthSucceededEvent;
		FacebookManager.loginFailedEvent -= reauthFailedEvent;

		Debug.Log("reauth with Publish failed: " + error);
	}

	private IEnumerator CreateNewPlayer(string mail) {
		ISFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("mail", mail);

		GameObject.Find ("SFSConnection").GetComponent<SmartFoxConnection> ().getSmartFox ().Send (new ExtensionRequest ("createplayer", sendData));
		// The request was already sent, so this wait only delays the end of the coroutine.
		yield return new WaitForSeconds (0.1f);
	}
}
