/*
 * Handles a click on a friend found by the search. It copies the friend into the first empty
 * Jugador slot, turns that slot from an add button into a filled slot with an erase button, and
 * closes the search box.
 */
using UnityEngine;

public class OnPlayerClick : MonoBehaviour {

	private GameObject player;
	private GameObject playerContainer;
	private GameObject menuContainer;

	void Start()
	{
		playerContainer = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes/Jugadores");
		player = (GameObject)Resources.Load("jugador");
		menuContainer = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes");
	}

	private void OnClick()
	{		
		string friendName = transform.FindChild("Label").GetComponent<UILabel>().text;
		int end = 11;

		if(friendName.Length < 11)
			end = friendName.Length;
		
		int emptySpot = GetEmptySpot();

		// The slot label gets the name cut to 11 characters, which matches the check in
		// PlayerNotPlacedYet. The Player component keeps the full name.
		playerContainer.transform.FindChild("Jugador" + emptySpot + "/Label").GetComponent<UILabel>().text = friendName.Substring(0,end);		
		playerContainer.transform.FindChild("Jugador" + emptySpot).gameObject.AddComponent<Player>();
		// Removing OnNewPlayerClick stops a filled slot from opening another search box.
		// OnPlayerDeleteClick adds it back when the slot empties.
		Destroy(playerContainer.transform.FindChild("Jugador" + emptySpot).GetComponent<OnNewPlayerClick>());
		playerContainer.transform.FindChild("Jugador" + emptySpot + "/erase").gameObject.SetActive(true);
		playerContainer.transform.FindChild("Jugador" + emptySpot).GetComponent<Player>().SetId(GetComponent<Player>().GetId());
		playerContainer.transform.FindChild("Jugador" + emptySpot).GetComponent<Player>().SetName(GetComponent<Player>().GetName());

		menuContainer.GetComponent<OnMasRodajesClick>().SetIsShowing(false);
		Destroy(menuContainer.transform.FindChild("Nuevo Rodaje(Clone)").gameObject);
	}

	/// <summary>
	/// Returns the lowest empty slot from 2 to 5. If all four slots hold a name, it returns 2, and
	/// slot 2 is then overwritten.
	/// </summary>
	private int GetEmptySpot()
	{
		for(int i = 2; i < 6; i++)
		{
			if(playerContainer.transform.FindChild("Jugador" + i + "/Label").GetComponent<UILabel>().text.Equals(string.Empty))
				return i;
		}

		return 2;
	}
}
