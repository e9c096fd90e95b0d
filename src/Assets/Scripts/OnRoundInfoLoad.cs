/*
 * Drives one player's round panel: Start asks the server for that player's round info in the
 * current game, and IntroducirDatosRounds writes scores and a name into the panel's labels.
 */
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X;
using Sfs2X.Entities.Data;

public class OnRoundInfoLoad : MonoBehaviour {
		public int playerNum = 0;

		void Start () {
				ISFSObject newRoundInfoData = new SFSObject();
				newRoundInfoData.PutInt("player",GameObject.Find("Main").GetComponent<Game>().getPlayerId(playerNum));
				newRoundInfoData.PutInt("game",GameObject.Find("Main").GetComponent<Game>().GetId());
				
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("loadroundinfo", newRoundInfoData));
		}

		public void IntroducirDatosRounds(int[] puntos, int length, string nameC){
				int sumatorioPuntuacion = 0;
				// Fills Puntos1 through Puntos{length} and sums them; {5, 7, 0} with length 3
				// gives a total of 12. A length above puntos.Length throws.
				for (int i = 0; i < length; i++) {
						transform.FindChild ("Datos/ListaPuntos/Puntos"+(i+1)).GetComponent<UILabel>().text = puntos[i].ToString();
						sumatorioPuntuacion += puntos[i];
				}
				transform.FindChild ("Datos/ListaPuntos/PuntosTot").GetComponent<UILabel>().text = sumatorioPuntuacion.ToString();
				transform.FindChild ("Cabeceras/Label").GetComponent<UILabel>().text = nameC;
		}
}
