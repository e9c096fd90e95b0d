using UnityEngine;
using Prime31;
using System.IO;

//This class represents the action of log in in facebook
public class OnFacebookIconClick : MonoBehaviour {
	
	public static string screenshotFilename = "someScreenshot.png";
	// Use this for initialization
	void Start () {
		FacebookAndroid.init(true);
	}
	
	void OnClick ()
	{
		GameObject.Find ("Player").GetComponent<PlayerInfo>().SetIsLoading(true);
		// Removing before adding keeps repeated clicks from registering the handlers twice;
		// removing an absent handler does nothing.
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookAndroid.loginWithReadPermissions(new string[] { "email" }); //Linkin with email 
	}
	
	void completionHandler( string error, object result )
	{
		// The loading flag is cleared on every end path: post completed, login failed, or publish
		// reauth failed.
		GameObject.Find ("Player").GetComponent<PlayerInfo>().SetIsLoading(false);
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}

	void sessionOpenedEvent() //the player comes back with the authorization
	{
		// The file is written under persistentDataPath, where reauthSucceededEvent later reads it.
		Application.CaptureScreenshot(screenshotFilename); //Take a photo with the loged person
		// The read-login handlers must be gone before reauthorizewithPublish subscribes; otherwise
		// the next sessionOpenedEvent would restart this flow.
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent; //free the function 
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		Debug.Log( "Successfully logged in to Facebook" );
		reauthorizewithPublish(); //Publish something		
	}
	
	void loginFailedEvent( P31Error error )
	{
		GameObject.Find ("Player").GetComponent<PlayerInfo>().SetIsLoading(false);
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		Debug.Log( "Facebook login failed: " + error );
	}
	
	void reauthorizewithPublish()
	{
		// The publish step reuses the same manager events with different handlers.
		FacebookManager.sessionOpenedEvent += reauthSucceededEvent;
		FacebookManager.loginFailedEvent += reauthFailedEvent;
		FacebookAndroid.loginWithPublishPermissions (new string[] { "publish_actions" }); //Request permissions to publih
	}
	
	void reauthSucceededEvent()
	{
		string path =  Application.persistentDataPath + "/" + screenshotFilename;
		// ReadAllBytes throws if the screenshot is not there yet, and then the unsubscribes below
		// do not run.
		byte[] img = File.ReadAllBytes(path); //Read the phot we took
		Facebook.instance.postImage(img, Language.Get("HD_FACE_IMAG"), completionHandler); //Post on facebook with nice message ;)
		FacebookManager.sessionOpenedEvent -= reauthSucceededEvent;
		FacebookManager.loginFailedEvent -= reauthFailedEvent;
	}
	
	void reauthFailedEvent( P31Error error )
	{
		GameObject.Find ("Player").GetComponent<PlayerInfo>().SetIsLoading(false);
		FacebookManager.sessionOpenedEvent -= reauthSucceededEvent;
		FacebookManager.loginFailedEvent -= reauthFailedEvent;
		Debug.Log( "reauth with Publish failed: " + error );
	}
}
