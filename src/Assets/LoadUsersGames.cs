/*
 * Sets up the user menu scene: shows the first help page once, fills the localized labels and
 * sends a loadgames request for the stored playId through the SmartFox connection.
 * CreateGameInScreen is the public entry that draws the returned games. Its parallel arrays are
 * passed unchanged to each FillGames panel, and turns.Length is taken as the game count.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class LoadUsersGames : MonoBehaviour {
	
	private GameObject panel;
	private GameObject claqueta;
	private int numVentana;
	private GameObject aviso;
	
	private void Start()
	{
		// FirstTime is set before the help page is shown, so the help slides in from x=1300 only
		// on the first launch.
		if(!PlayerPrefs.HasKey("FirstTime"))
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			GameObject goIni = (GameObject)Resources.Load("Ayuda1");
			GameObject go = NGUITools.AddChild(GameObject.Find("UI UserMenu/Camera/Anchor"), goIni);
			go.name = "Ayuda";
			
			// NGUITools.AddChild sets the layer of the root object; these two children are given
			// the same layer.
			go.transform.FindChild("Fondo/Base").gameObject.layer = go.layer;
			go.transform.FindChild("Fondo/Collider").gameObject.layer = go.layer;
			
			// mainui tells the help page's arrows which UI root to add the next page under.
			go.GetComponent<OnHelpLoad1>().mainui = "UI UserMenu";
			go.transform.localPosition = new Vector3(1300f, 0f, 0f);
			iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1f, "islocal", true));
		}
		UpdateLanguage();
		
		numVentana = 0;
		GameObject.Find("Player").GetComponent<PlayerInfo>().SetIsLoading(false);
		claqueta = (GameObject)Resources.Load("PrefabClaqueta1");
		aviso = (GameObject)Resources.Load("PrefabVentanaNotificacion");

		byte[] iv = EncryptionUtils.CreateIVByte();
		byte[] ntst = EncryptionUtils.EncryptStringAndReturnBytes("ENCRYPTION_SECRET_PLACEHOLDER", iv);
		ISFSObject sendObj = new SFSObject();
		sendObj.PutInt("usuario", PlayerPrefs.GetInt("playId"));
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadgames", sendObj));
	}
	
	public void CreateGameInScreen(string[] names, int[] ids, int[] rounds, int[] remTiles, string[] date, int[] turns, int[] types, int[] numPla, int[] levels, int[] roundmax, int[] states)
	{
		GameObject goPanel = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
		
		GameObject goArr = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Flechas");
		int numGames = turns.Length;
		int[] newTurns = CreateYourTurnArray(turns);
		// With more than two games, every child panel of Posicionador is activated and drawn with
		// the full data, and both arrows are shown. Otherwise only the panel named
		// YourTurnGames(Clone)003 is used.
		if(numGames > 2)
		{
			for(int i=0; i < goPanel.transform.childCount; i++)
			{
				goPanel.transform.GetChild(i).gameObject.SetActive(true);
				goPanel.transform.GetChild(i).GetComponent<FillGames>().DrawYourClaquetas(names, ids, rounds, remTiles, date, turns, types, numPla, levels, roundmax, states);
			}
			goArr.transform.FindChild("Flecha_Der/1").gameObject.SetActive(true);
			goArr.transform.FindChild("Flecha_Izq/1").gameObject.SetActive(true);
		}
		else
		{
			goPanel.transform.FindChild("YourTurnGames(Clone)003").gameObject.SetActive(true);
			goPanel.transform.FindChild("YourTurnGames(Clone)003").GetComponent<FillGames>().DrawYourClaquetas(names, ids, rounds, remTiles, date, turns, types, numPla, levels, roundmax, states);
			// With no games, that panel's label shows the empty-menu text.
			if(numGames == 0)
			{
				goPanel.transform.FindChild("YourTurnGames(Clone)003").transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_USMENU_VACIO");
				goPanel.transform.FindChild("YourTurnGames(Clone)003").transform.FindChild("Label").gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Keeps only the turn entries equal to the stored playId, in their original order. For
	/// example, turns {5,9,5} with playId 5 gives {5,5}.
	/// </summary>
	private int[] CreateYourTurnArray(int[] turns)
	{
		System.Collections.ArrayList newList = new System.Collections.ArrayList();
		for(int i=0; i < turns.Length; i++)
			if(turns[i] == PlayerPrefs.GetInt("playId"))
				newList.Add(turns[i]);
		
		int[] newArray = new int[newList.Count];
		for(int i=0; i < newList.Count; i++)
			newArray[i] = (int)newList[i];
		return newArray;
	}
	
	private void UpdateLanguage()
	{
		transform.FindChild("Titulo/Label").GetComponent<UILabel>().text = Language.Get("HD_USMENU_TIT1");
		transform.FindChild("NewProduction/Label").GetComponent<UILabel>().text = Language.Get("HD_USMENU_NUEVO");
	}
}
