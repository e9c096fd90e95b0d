using UnityEngine;
using System.Collections;
using Prime31;
using System.IO;
using System.Collections.Generic;

//we use this class to manage the twitter login. 
public class OnTwitterIconClick : MonoBehaviour 
{
	//filename and sending push
	public static string screenshotFilenametwit = "someScreenshot2.png";
	void Start ()
	{
		TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin" );
	}
	
	
	void OnClick ()
	{
		TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
		TwitterManager.loginFailedEvent += loginDidFailEvent;
		// Captured before the login dialog opens, so the image shows the game screen.
		Application.CaptureScreenshot(screenshotFilenametwit);
		TwitterAndroid.showLoginDialog( false ); //show the login window
	}
	
	//successfull login
	private void loginDidSucceedEvent( string username )
	{
		StartCoroutine("TakePhoto");
	}
	
	//problems trying to login
	private void loginDidFailEvent( string error )
	{
		TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		TwitterManager.loginFailedEvent -= loginDidFailEvent;
		Debug.Log( "login failed: " + error );
	}
	
	//deactivate the methods
	IEnumerator TakePhoto()
	{
		// Gives the screenshot time to be written before the file is read.
		yield return new WaitForSeconds(3.0f);
		string pathToImage = Application.persistentDataPath + "/" + screenshotFilenametwit;
		byte[] bytes = System.IO.File.ReadAllBytes( pathToImage );
		TwitterAndroid.postStatusUpdate(Language.Get("HD_FACE_IMAG"), bytes); //sending the twitt!
		// After a successful login the handlers are removed only here, once the post has been
		// sent.
		TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		TwitterManager.loginFailedEvent -= loginDidFailEvent;
	}
}
