/*
 * Confirms the private game setup. Update enables the button only while slot Jugador2 holds a
 * name, and it checks this every frame. On click, the Player object's Game component is replaced
 * with a new one. The new Game gets the local player as player 1 and current turn, id 0, the round
 * count, the icon index, the ids of the filled slots and a game name. NewGameStart is then added
 * to this object.
 */
using UnityEngine;

public class OnOkClick : MonoBehaviour {

	private GameObject playerContainer;
	private GameObject rounds;
	private GameObject icons;	

	void Start()
	{
		playerContainer = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes/Jugadores");
		rounds = GameObject.Find ("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Rodaje Principal/Semanas de rodaje/Marcador/Label");
		icons = GameObject.Find ("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Rodaje Principal/Genero/Icono");
		GetComponent<UIButton>().enabled = false;
	}

	private void OnClick()
	{
		if(GetComponent<UIButton>().enabled)
		{
			// Turning off the collider stops a second click from repeating the setup.
			GetComponent<Collider>().enabled = false;
			// DestroyImmediate removes the old Game at once, so the Find and GetComponent calls
			// below reach the new component and not the one being replaced.
			DestroyImmediate(GameObject.Find("Player").GetComponent<Game>());
			GameObject.Find("Player").AddComponent<Game>();
			GameObject.Find("Player").GetComponent<Game>().SetTurn(PlayerPrefs.GetInt("playId"));
			GameObject.Find("Player").GetComponent<Game>().setPlayerId(1,PlayerPrefs.GetInt("playId"));
			GameObject.Find("Player").GetComponent<Game>().SetId(0);
			GameObject.Find("Player").GetComponent<Game>().SetMaxRound(int.Parse(rounds.GetComponent<UILabel>().text));
			GameObject.Find("Player").GetComponent<Game>().getPlayer(1).SetIcon(icons.GetComponent<OnIconClick>().getIcon());
			// Slots fill from Jugador2 upward with no gaps, so with three players i runs over 2
			// and 3.
			for(int i = 2; i < GetNumOfPlayers() + 1; i ++)
			{
				GameObject.Find("Player").GetComponent<Game>().setPlayerId(i,playerContainer.transform.FindChild("Jugador" + i).GetComponent<Player>().GetId());
			}

			// If the label still shows the localized placeholder, no name was typed and "default"
			// is used. A typed name has its spaces replaced with underscores.
			if (transform.parent.parent.FindChild("Nombre/Input/Label").GetComponent<UILabel>().text.Equals(Language.Get("HD_GAMSETT_PRIV_NOM")))
				GameObject.Find ("Player").GetComponent<Game>().SetName("default");
			else
			{
				if (transform.parent.parent.FindChild("Nombre/Input/Label").GetComponent<UILabel>().text.Contains(" "))
					GameObject.Find ("Player").GetComponent<Game>().SetName(transform.parent.parent.FindChild("Nombre/Input/Label").GetComponent<UILabel>().text.Replace(" ", "_"));
				else
					GameObject.Find ("Player").GetComponent<Game>().SetName(transform.parent.parent.FindChild("Nombre/Input/Label").GetComponent<UILabel>().text);
			}
			
			gameObject.AddComponent<NewGameStart>();
		}
	}

	private void Update()
	{
		if(!playerContainer.transform.FindChild("Jugador2/Label").GetComponent<UILabel>().text.Equals(string.Empty))
			GetComponent<UIButton>().enabled = true;
		else
			GetComponent<UIButton>().enabled = false;
	}

	/// <summary>
	/// Finds the first empty slot from Jugador3 on. An empty Jugador3 gives 2, an empty Jugador4
	/// gives 3, an empty Jugador5 gives 4, and no empty slot gives 5. Jugador2 is taken as filled,
	/// which Update requires before a click is accepted.
	/// </summary>
	private int GetNumOfPlayers()
	{
		if(playerContainer.transform.FindChild("Jugador3/Label").GetComponent<UILabel>().text.Equals(string.Empty))
			return 2;

		if(playerContainer.transform.FindChild("Jugador4/Label").GetComponent<UILabel>().text.Equals(string.Empty))
			return 3;

		if(playerContainer.transform.FindChild("Jugador5/Label").GetComponent<UILabel>().text.Equals(string.Empty))
			return 4;
		
		return 5;
	}
}
