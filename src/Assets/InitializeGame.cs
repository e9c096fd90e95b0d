/*
 * Runs the intro scene's startup. With no internet it shows a warning pop-up. Otherwise frogatu
 * picks the next scene from stored login data and starts the CierraCortina coroutine, which waits
 * 3 seconds and then tweens this object left. When the tween ends, Initialize loads the chosen
 * scene if gameIsReady has been set elsewhere; if not, it shows a connection-error pop-up and
 * polls every 3 seconds until it is set. newScene carries the choice from frogatu to the scene
 * load.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class InitializeGame : MonoBehaviour {
	
	public static int userId;
	public bool gameIsReady;
	public bool tokenSent;
	private string newScene = string.Empty;
	
	private void Start () {
		
		PlayerPrefs.SetInt("pushDev", 0);
		
		// Check for notifications that opened the app
        GoogleCloudMessaging.checkForNotifications();
		
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Only one notification is kept under the anchor: any existing child is destroyed
			// before the new pop-up is added.
			if(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion").transform.childCount > 0)
				Destroy(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
			GameObject popUp = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
			popUp.GetComponent<PopUpConfiguration>().ShowPopUp(1, Language.Get("HD_WARN_INT"), string.Empty);
		}
		else
		{
			frogatu();
		}
	}
	
	private void frogatu()
	{
		if (PlayerPrefs.HasKey("playId"))
		{
			// A stored playId whose deviceIdentifier hash doesn't match this device clears all
			// prefs and retries. After DeleteAll, HasKey fails, so the recursion ends in the
			// signin branch.
			if(!CheckCorrectLoginDone())
			{
				PlayerPrefs.DeleteAll();
				frogatu();
				return;
			}
			userId = PlayerPrefs.GetInt("playId");
			
			// On the first start after login, every notification and sound setting defaults to on
			// (1).
			if(!PlayerPrefs.HasKey("cnfgNotifi"))
			{
				PlayerPrefs.SetInt("cnfgNotifi", 1);
				PlayerPrefs.SetInt("cnfgNotifiSon", 1);
				PlayerPrefs.SetInt("cnfgNotifiVib", 1);
				PlayerPrefs.SetInt("cnfgNotifiLum", 1);
				PlayerPrefs.SetInt("cnfgSonido", 1);
			}
			
			newScene = "userMenu";
		}
		else {
			newScene = "signin";
		}
		StartCoroutine("CierraCortina");
	}
	
	public IEnumerator CierraCortina()
	{
		yield return new WaitForSeconds(3);
		// The distance scales with aspect ratio: at 1920x1080, (400 + 1920*1024/1080)/1024 ≈ (400
		// + 1820.4)/1024 ≈ 2.17 units left, over 5 seconds.
		iTween.MoveBy(gameObject, iTween.Hash("x", -(400f + Screen.width * 1024f/Screen.height)/1024f, "space", Space.Self, "time", 5f, "oncompletetarget", gameObject, "oncomplete", "Initialize"));
	}
	
	public void Initialize()
	{
		if (gameIsReady)
		{
			Application.LoadLevel(newScene);
		}
		else
		{
			if(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion").transform.childCount > 0)
				Destroy(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
			GameObject popUp = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
			popUp.GetComponent<PopUpConfiguration>().ShowPopUp(0, Language.Get("HD_WARN_CON_ERROR"), string.Empty);
			StartCoroutine("WaitUntilGameIsReady");
		}
	}
	
	private bool CheckCorrectLoginDone()
	{
		if(PlayerPrefs.HasKey("deviceIdentifier") &&
		   PlayerPrefs.GetString("deviceIdentifier").Equals(MD5Test.Md5Sum(PlayerPrefs.GetInt("playId")+SystemInfo.deviceUniqueIdentifier+"DEVICE_ID_SALT_PLACEHOLDER"))
		){
			return true;
		}
		else{
			return false;
		}
	}
	
	private IEnumerator WaitUntilGameIsReady()
	{
		yield return new WaitForSeconds(3);
		while(!gameIsReady)
		{
			Debug.Log("No connection yet");
			yield return new WaitForSeconds(3);
		}
		Application.LoadLevel(newScene);
	}
}
