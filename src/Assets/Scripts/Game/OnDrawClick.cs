/*
 * Handles the draw button. When NoPossibleMovements finds no playable tile, it sends a "gettile"
 * extension request and updates the buttons; otherwise it shows a warning popup. The check
 * compares board rows with the tiles in the player's panel, using FichaSprite's upper and lower
 * numbers.
 */
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;
using System.Collections;

public class OnDrawClick : MonoBehaviour {

	void Start () {
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAME_COGER");
	}

	void OnClick() {

		if(NoPossibleMovements()){
			
			Game game = GameObject.Find ("Main").GetComponent<Game>();

			GameObject.Find ("Main").GetComponent<Game>().getPlayerById(PlayerPrefs.GetInt("playId")).setLastCalled(false); //Viste boton draw, no dices al tute

			// Enables the first child of 2ndButton and refreshes its color immediately.
			GameObject.Find("2ndButton").transform.GetChild(0).GetComponent<UIButton>().enabled = true;
			GameObject.Find("2ndButton").transform.GetChild(0).GetComponent<UIButton>().UpdateColor(true, true);

			int gameId = game.GetId();		                            //gameid de la primera vez
			
			ISFSObject parameters = new SFSObject();
			parameters.PutInt("partida", gameId);
			parameters.PutInt("usuario", PlayerPrefs.GetInt ("playId"));
			parameters.PutBool("forced", false);
			GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("gettile",parameters));
			// The drawn flag is cleared and 1stButton is switched to its first child right after
			// the request is sent.
			game.setDrawed (false);

			GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(0);

		}
		else{
			// Only the first existing notification is destroyed before the warning is added.
			if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount>0){
				Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
			}
			
			GameObject currentPopup = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
			currentPopup.GetComponent<PopUpConfiguration>().ShowPopUp(0, Language.Get ("HD_WARN_DRAW"), string.Empty);
		}
	}

	/// <summary>
	/// Returns false as soon as one playable tile is found. A tile plays on a row whose last number
	/// equals its lower or upper number, or is -1. Tiles numbered strictly between ticketNumber and
	/// BlockBusterNumber count as playable anywhere. With mandatory rows, only those are checked,
	/// and a matching BlockBuster does not count; otherwise rows owned by this player, with owner
	/// 0, or open are checked. Example: a row ending in 5 and a tile showing 5 over 7 gives false.
	/// </summary>
	public bool NoPossibleMovements(){
		Transform filas  =  GameObject.Find(Constants.TABLERO+"/ContainerFilas").transform;
		Transform fichas = GameObject.Find ("UI Fichas/Camera/Anchor/Panel/Tiles").transform;
		
		if (LineIsMandatory().Count > 0) { // Comprobamos si la fila es obligatoria
			ArrayList list = LineIsMandatory();
			for (int i = 0; i<list.Count;i++){ //Comprobamos si hay fichas en esa fila
				Fila fila = (Fila)list[i];
				for (int j=0;j<fichas.childCount;j++){
					// A tile slot is checked only if it holds a tile, which is read from its first
					// child.
					if (fichas.GetChild (j).childCount > 0) {
						if (fila.lastNum == fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFichaAbajo() || fila.lastNum == fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFichaArriba() || fila.lastNum == -1) {
							if(fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFicha() != Constants.BlockBusterNumber){
								//Encontrado algún movimiento
								return false;
							}
						}

						if (fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFicha() > Constants.ticketNumber && fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFicha() < Constants.BlockBusterNumber){
							return false;
						}
					}
				}
			}
		}
		else{ //Si no es obligatoria, solo mirando la primera y la ultima
			for (int i = 0; i<filas.childCount;i++)
			{
				Fila fila =  filas.GetChild(i).GetComponent<Fila>();
				if (fila.owner == PlayerPrefs.GetInt ("playId") || fila.owner == 0 || fila.open) { //Si es mía, o es vacía...
					for (int j=0;j<fichas.childCount;j++){
						if (fichas.GetChild (j).childCount > 0) {
							if (fila.lastNum == fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFichaAbajo() || fila.lastNum == fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFichaArriba() || fila.lastNum == -1) {
								return false;
							}
							if (fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFicha() > Constants.ticketNumber && fichas.GetChild (j).GetChild (0).GetComponent<FichaSprite> ().GetNumFicha() < Constants.BlockBusterNumber){
								return false;
							}
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Collects the Fila of each mandatory row in child order; when there are none, the list is
	/// empty and NoPossibleMovements takes the other branch.
	/// </summary>
	public ArrayList LineIsMandatory(){
		ArrayList listmandatory = new ArrayList();
		Transform filas  =  GameObject.Find(Constants.TABLERO+"/ContainerFilas").transform;
		for (int i = 0; i<filas.childCount;i++){
			if (filas.GetChild(i).GetComponent<Fila>().mandatory){
				listmandatory.Add(filas.GetChild(i).GetComponent<Fila>());
			}
		}
		return listmandatory;
	}
}
