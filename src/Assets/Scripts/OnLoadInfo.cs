/*
 * Shows a match's waiting room. Start asks the server for it with a "loadwaitingroom" request that
 * carries the match id from the Player object's Game and the player id saved under "playId".
 * setInformation takes the reply's fields and writes them into the labels, player rows and icons
 * below "SinConfirmar/Fondo/Nuevo Estudio". SetIcon maps each icon number to a sprite.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

//Sala de espera: pide los datos de la partida al cargar y los muestra.
public class OnLoadInfo : MonoBehaviour {

	/// <summary>
	/// Icon numbers are 1-based: 1 gives "ico_barco" and 8 gives "ico_tioburon".
	/// </summary>
	private string[] iconSprites = new string[]{"ico_barco", "ico_coche", "ico_corason", "ico_cowboy", "ico_kungfu", "ico_motosierra", "ico_ovni", "ico_tioburon"};

	void Start ()
	{
		ISFSObject obj = new SFSObject();
		// Start needs the "Player" object with its Game, and the "SFSConnection" object, already
		// in the scene; if either is absent, Find returns null and Start throws.
		obj.PutInt("partida", GameObject.Find("Player").GetComponent<Game>().GetId());
		obj.PutInt("player", PlayerPrefs.GetInt("playId"));
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadwaitingroom", obj));
	}

	/// <summary>
	/// playerlist, playerstatus and iconList are read by the same index. Player i goes into the row
	/// named "Jugador" plus (i + 1), so three players fill Jugador1 to Jugador3 and need those rows
	/// to exist.
	/// </summary>
	public void setInformation(string gameName, string playerName, bool status, int userIcon, string[] playerlist, bool[] playerstatus, int[] iconList, int rounds)
	{
		Transform estudio = transform.FindChild("SinConfirmar/Fondo/Nuevo Estudio");
		estudio.FindChild("Nombre/Label").GetComponent<UILabel>().text = gameName;
		estudio.FindChild("Rodaje Principal/Titulo/Label").GetComponent<UILabel>().text = playerName;
		estudio.FindChild("Rodaje Principal/Semanas de rodaje/Marcador/Label").GetComponent<UILabel>().text = rounds.ToString();

		//Cada jugador con su icono si ya ha aceptado
		for(int i = 0; i < playerlist.Length; i++)
		{
			Transform jugador = estudio.FindChild("Mas Rodajes/Jugadores/Jugador" + (i + 1));
			jugador.FindChild("Label").GetComponent<UILabel>().text = playerlist[i];
			// A player who has not accepted yet keeps an icon object, hidden, and it still gets
			// its sprite set below.
			jugador.FindChild("Icono").gameObject.SetActive(playerstatus[i]);
			SetIcon(jugador.FindChild("Icono").GetComponent<UISprite>(), iconList[i]);
		}

		//Si ya he contestado, mi icono queda fijo y no hay botones para contestar
		if(status)
		{
			SetIcon(estudio.FindChild("Mas Rodajes/Tu/Icono/Background").GetComponent<UISprite>(), userIcon);
			estudio.FindChild("Mas Rodajes/Tu/Icono").GetComponent<Collider>().enabled = false;
		}
		estudio.FindChild("Confirmar").gameObject.SetActive(!status);
	}

	private void SetIcon(UISprite sprite, int icon)
	{
		// Numbers outside 1 to 8, such as 0 or 9, leave the sprite as it was.
		if(icon >= 1 && icon <= iconSprites.Length)
		{
			sprite.spriteName = iconSprites[icon - 1];
			sprite.MakePixelPerfect();
		}
	}
}
