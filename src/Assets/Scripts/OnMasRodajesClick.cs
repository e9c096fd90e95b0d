/*
 * Runs the friend search used to fill the player slots of a private game. Start localizes the
 * screen and shows the stored player name as the title. OnNewPlayerClick opens the Nuevo Rodaje
 * search box and sets the showing flag, OnPlayerClick clears it, and the friend names and ids
 * arrive through SetNamesAndIds and SetNameListLoaded. While both flags are true, Update watches
 * the input text. Whenever it changes, Update clears the Friends list and rebuilds it with up to
 * four matching friends not already placed.
 */
using UnityEngine;
using System.Collections;

public class OnMasRodajesClick : MonoBehaviour {

	private GameObject menu;
	private GameObject playerContainer;
	private GameObject friend;
	private bool isListShowwing;
	private bool areNamesLoaded;
	private string[] names;
	private int[] ids;
	private string text;

	void Start ()
	{
		UpdateLanguage ();

		isListShowwing = false;
		areNamesLoaded = false;
		menu = (GameObject)Resources.Load("Nuevo Rodaje");		
		playerContainer = transform.FindChild("Jugadores").gameObject;
		friend = (GameObject)Resources.Load("FriendButton");		
		text = string.Empty;

		// Names shorter than 11 characters are shown whole. Any longer name is cut to 11
		// characters and gets "...". For example, a 14-character name shows its first 11
		// characters plus "...". A name of exactly 11 characters also gets the dots.
		int end = 11;

		if(PlayerPrefs.GetString("playName").Length < 11)
		{
			end = PlayerPrefs.GetString("playName").Length;
			transform.parent.FindChild("Rodaje Principal/Titulo/Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("playName").Substring(0,end);
		}
		else
			transform.parent.FindChild("Rodaje Principal/Titulo/Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("playName").Substring(0,end)+ "...";
	}

	/// <summary>
	/// Adds one FriendButton under the Friends container for each entry that passes both checks. It
	/// reads ids and names at the same index, so names must be at least as long as ids.
	/// </summary>
	public void FillFriends(int[] ids, string[] names)
	{
		GameObject container = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes/Nuevo Rodaje(Clone)/Friends");
		int countFriend = 0;

		for(int i = 0; i < ids.Length; i++)
		{		
			string name = names[i];
			int end = 11;

			if(name.Length < 11)
				end = name.Length;

			// The check uses the truncated name because the slot labels hold names cut to 11
			// characters. The local player's own id is always skipped.
			if((PlayerNotPlacedYet(name.Substring(0,end))) && ids[i] != PlayerPrefs.GetInt("playId"))
			{
				GameObject newFriend = NGUITools.AddChild(container, friend);
				
				// The label shows the truncated name, while the Player component keeps the full
				// name for the slot it may fill later.
				newFriend.transform.FindChild("Label").GetComponent<UILabel>().text = name.Substring(0,end);
				// countFriend counts only the buttons actually added, so skipped entries leave no
				// gaps: the first button sits at y -66 and the second at -132.
				newFriend.transform.localPosition = new Vector3(0, -66 * (countFriend + 1), 0);
				newFriend.AddComponent<Player>();
				newFriend.GetComponent<Player>().SetId(ids[i]);
				newFriend.GetComponent<Player>().SetName(names[i]);					
				countFriend++;
			}
		}
	}

	/// <summary>
	/// Matches by label text only, so two friends whose first 11 characters are the same count as
	/// already placed once either one is in a slot.
	/// </summary>
	private bool PlayerNotPlacedYet(string name)
	{
		for(int i = 0; i < playerContainer.transform.childCount; i++)
		{
			if(playerContainer.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text.Equals(name))
				return false;
		}

		return true;
	}

	public void SetNameListLoaded(bool stat)
	{
		areNamesLoaded = stat;
	}

	public void SetIsShowing(bool stat)
	{
		isListShowwing = stat;
	}

	public bool GetIsShowing()
	{
		return isListShowwing;
	}

	public void SetNamesAndIds(int[] id, string[] nam)
	{
		names = nam;
		ids = id;
	}

	void Update()
	{
		if(isListShowwing && areNamesLoaded)
		{		
			if(text != transform.FindChild("Nuevo Rodaje(Clone)/Input").GetComponent<UIInput>().text)
			{
				GameObject container = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes/Nuevo Rodaje(Clone)/Friends");

				// Destroy is deferred to the end of the frame, so the children keep their indices
				// while this loop runs.
				for(int i = 0; i < container.transform.GetChildCount(); i++)
					Destroy(container.transform.GetChild(i).gameObject);

				text = transform.FindChild("Nuevo Rodaje(Clone)/Input").GetComponent<UIInput>().text;
				// An empty query leaves the list cleared instead of listing every friend.
				if(text != string.Empty)
				{
					// Both selectors apply the same filter to the same arrays, so they return ids
					// and names in matching order for FillFriends.
					int[] allowedIds = SelectPlayerIds(ids, names);
					string[] allowedNames = SelectPlayerNames(ids, names);
					FillFriends(allowedIds, allowedNames);
				}
			}
		}
	}

	/// <summary>
	/// Returns the ids of the first four names that contain the current query, ignoring case. For
	/// example, query "an" over Ana, Juan and Luis gives the ids of Ana and Juan.
	/// </summary>
	private int[] SelectPlayerIds(int[] id, string[] nam)
	{
		ArrayList ids = new ArrayList();
		int num = 0;

		for(int i = 0; i < id.Length; i++)
		{
			if(nam[i].ToLower().Contains(text.ToLower()))
			{
				ids.Add(id[i]);
				num ++;
			}

			if(num == 4)				
				return ids.ToArray(typeof(int)) as int[];
		}

		return ids.ToArray(typeof(int)) as int[];
	}

	/// <summary>
	/// Works the same way as SelectPlayerIds but returns the matching names, again stopping after
	/// four.
	/// </summary>
	private string[] SelectPlayerNames(int[] id, string[] nam)
	{
		ArrayList names = new ArrayList();
		int num = 0;

		for(int i = 0; i < id.Length; i++)
		{
			if(nam[i].ToLower().Contains(text.ToLower()))
			{
				names.Add(nam[i]);
				num ++;
			}

			if(num == 4)
				return names.ToArray(typeof(string)) as string[];
		}

		return names.ToArray(typeof(string)) as string[];
	}

	/// <summary>
	/// Fills the private-game screen's labels with localized text. Start calls it before anything
	/// else.
	/// </summary>
	private void UpdateLanguage()
	{
		transform.parent.FindChild("Nombre/Input/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_NOM");
		transform.parent.FindChild("Nombre/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_NOM_LAB");

		transform.parent.parent.parent.FindChild("Cabeceras/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_TIT1");

		transform.parent.FindChild("Rodaje Principal/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_TIT2");
		transform.parent.FindChild("Rodaje Principal/Titulo/prod_cuadro/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_PROD");
		transform.parent.FindChild("Rodaje Principal/Semanas de rodaje/Titulo/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_SEM");
		transform.parent.FindChild("Rodaje Principal/Genero/Titulo/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_GEN");

		transform.FindChild("Adornos/Label1").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_TIT3");
		transform.FindChild("Adornos/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_TOCA");

		transform.parent.FindChild("Confirmar/Button/Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV_CONF");
	}
}
