/*
 * Removes a player from the Jugador2 to Jugador5 slots. Each later slot's label, id and name move
 * one place up, Jugador5 is emptied, and any emptied slot becomes an add button again.
 */
using UnityEngine;

public class OnPlayerDeleteClick : MonoBehaviour {

	private GameObject playerContainer;

	void Start()
	{
		playerContainer = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes/Jugadores");
	}

	private void OnClick()
	{
		// The slot number is the last character of the parent's name, so Jugador3 gives 3. This
		// only works for single-digit slots.
		int number = int.Parse(transform.parent.name.Substring(transform.parent.name.Length - 1,1));

		// Slot i takes the contents of slot i+1. For example, deleting 3 while 4 and 5 are filled
		// moves 4 into 3 and 5 into 4.
		for(int i = number; i < 5; i ++)
		{
			Debug.Log(playerContainer.transform.FindChild("Jugador" + (i + 1) + "/Label").GetComponent<UILabel>().text);
			playerContainer.transform.FindChild("Jugador" + (i) + "/Label").GetComponent<UILabel>().text = playerContainer.transform.FindChild("Jugador" + (i + 1) + "/Label").GetComponent<UILabel>().text;

			if(playerContainer.transform.FindChild("Jugador" + (i) + "/Label").GetComponent<UILabel>().text.Equals(string.Empty))
			{
				Destroy(playerContainer.transform.FindChild("Jugador" + (i)).GetComponent<Player>());

				if(playerContainer.transform.FindChild("Jugador" + (i)).gameObject.GetComponent<OnNewPlayerClick>() == null)
					playerContainer.transform.FindChild("Jugador" + (i)).gameObject.AddComponent<OnNewPlayerClick>();
				
				// The deleted slot keeps its erase button in this loop. The check at the end hides
				// it only if that slot ends up empty.
				if(i > number)
					playerContainer.transform.FindChild("Jugador" + (i) + "/erase").gameObject.SetActive(false);
			}
			else
			{
				// A non-empty label means the next slot was filled through OnPlayerClick, which
				// gave it a Player component to copy from.
				playerContainer.transform.FindChild("Jugador" + (i)).GetComponent<Player>().SetId(playerContainer.transform.FindChild("Jugador" + (i + 1)).GetComponent<Player>().GetId());
				playerContainer.transform.FindChild("Jugador" + (i)).GetComponent<Player>().SetName(playerContainer.transform.FindChild("Jugador" + (i + 1)).GetComponent<Player>().GetName());
			}
		}

		playerContainer.transform.FindChild("Jugador5/Label").GetComponent<UILabel>().text = string.Empty;
		Destroy(playerContainer.transform.FindChild("Jugador5").GetComponent<Player>());
		if(playerContainer.transform.FindChild("Jugador5").gameObject.GetComponent<OnNewPlayerClick>() == null)
			playerContainer.transform.FindChild("Jugador5").gameObject.AddComponent<OnNewPlayerClick>();
		playerContainer.transform.FindChild("Jugador5/erase").gameObject.SetActive(false);

		if(transform.parent.FindChild("Label").GetComponent<UILabel>().text.Equals(string.Empty))
			gameObject.SetActive(false);
	}
}
