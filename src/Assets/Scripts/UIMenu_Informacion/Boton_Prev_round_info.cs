/*
 * Asks the SmartFox server for a past round's summary as soon as the component starts, and fills
 * the panel when LoadPreviousRoundInfo receives the result. The round is the current round offset
 * by rondaNum, which the arrow buttons set before enabling this component.
 */
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

// Clase para cargar la información de una ronda anterior
public class OnPrevRoundInfoLoad : MonoBehaviour 
{
	public int rondaNum;

	void Start ()
	{
		ISFSObject obj = new SFSObject();
		// rondaNum is an offset from the current round: with round 5 and rondaNum -2, round 3 is
		// requested.
		obj.PutInt("round", GameObject.Find("Main").GetComponent<Game>().GetRound() + rondaNum);
		obj.PutInt("game", GameObject.Find("Main").GetComponent<Game>().GetId());
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadprevroundinfo", obj));
	}

	/// <summary>
	/// namePla and pointPla are read by the same index, so pointPla needs at least as many entries
	/// as namePla.
	/// </summary>
	public void LoadPreviousRoundInfo(string[] namePla, int[] pointPla, int numTicket, string namWin)
	{
		if(namWin.Length > 11)
		{
			transform.FindChild("Datos/Mensaje/Label").GetComponent<UILabel>().text = "Ha ganado " + namWin.Substring(0, 11) + "...!!";
		}
		else
		{
			transform.FindChild("Datos/Mensaje/Label").GetComponent<UILabel>().text = "Ha ganado " + namWin + "!!";
		}
		transform.FindChild("Cabeceras/Label").GetComponent<UILabel>().text = " Final de Ronda " + (GameObject.Find("Main").GetComponent<Game>().GetRound() + rondaNum);
		// Entry i fills row i+1 of the panel; names are cut to 11 characters, but the winner check
		// compares the full name, and numTicket is matched as a zero-based index.
		for(int i = 0; i < namePla.Length; ++i)
		{
			string nameToSet = namePla[i];
			int lenght = 11;
			if(nameToSet.Length < 11)
				lenght = nameToSet.Length;

			transform.FindChild("Datos/ListaNombres/Nombre" + (i + 1)).GetComponent<UILabel>().text = nameToSet.Substring(0 , lenght);
			transform.FindChild("Datos/ListaPuntos/Puntos" + (i + 1)).GetComponent<UILabel>().text = pointPla[i].ToString();
			if(namePla[i].Equals(namWin))
			{
				transform.FindChild("Datos/ListaImag/Pos" + (i + 1)).FindChild("Esponjin").gameObject.SetActive(true);
			}
			if(i == numTicket)
			{
				transform.FindChild("Datos/ListaImag/Pos" + (i + 1)).FindChild("Admit").gameObject.SetActive(true);
			}
		}
	}
}
