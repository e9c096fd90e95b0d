/*
 * Copies the game state of the Player object's Game onto this object's Game (id, flags, eight
 * players, turn and rounds), and sets the draw button from whose turn it is. It then attaches
 * LoadOldGame when the id is nonzero, or NewGameStart otherwise. tileTurned is only a flag that
 * other code sets and reads.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	private bool tileTurned;
	
	void Start () {
		
		this.tileTurned = false;
		
		Game tmpGame = GameObject.Find("Player").GetComponent<Game> ();
		
		//DATOS DE LA PARTIDA
		this.transform.GetComponent<Game>().SetId(tmpGame.GetId());			//copia del gameid de la primera vez
		
		//CARGAMOS BLOCK BUSTER
		this.transform.GetComponent<Game>().setBlockBusterOpen(tmpGame.isBlockBusterOpen());
		
		//CARGAMOS DRAW
		this.transform.GetComponent<Game>().setDrawed(tmpGame.isDrawed());
		
		//CARGAMOS DATOS DE LOS JUGADORES
		this.transform.GetComponent<Game>().setPlayer(1, tmpGame.getPlayerName(1), tmpGame.getPlayerId(1));
		// Only player 1's icon is copied.
		this.transform.GetComponent<Game>().getPlayer(1).SetIcon(tmpGame.getPlayer(1).GetIcon());
		this.transform.GetComponent<Game>().setPlayer(2, tmpGame.getPlayerName(2), tmpGame.getPlayerId(2));
		this.transform.GetComponent<Game>().setPlayer(3, tmpGame.getPlayerName(3), tmpGame.getPlayerId(3));
		this.transform.GetComponent<Game>().setPlayer(4, tmpGame.getPlayerName(4), tmpGame.getPlayerId(4));
		this.transform.GetComponent<Game>().setPlayer(5, tmpGame.getPlayerName(5), tmpGame.getPlayerId(5));
		this.transform.GetComponent<Game>().setPlayer(6, tmpGame.getPlayerName(6), tmpGame.getPlayerId(6));
		this.transform.GetComponent<Game>().setPlayer(7, tmpGame.getPlayerName(7), tmpGame.getPlayerId(7));
		this.transform.GetComponent<Game>().setPlayer(8, tmpGame.getPlayerName(8), tmpGame.getPlayerId(8));
		
		//CARGAMOS DATOS DE LOS TURNOS
		this.transform.GetComponent<Game>().SetTurn(tmpGame.GetTurn());
		this.transform.GetComponent<Game>().SetRound(tmpGame.GetRound());
		this.transform.GetComponent<Game>().SetMaxRound(tmpGame.GetMaxRound());
		
		//CARGAMOS LAS FICHAS DEL PREFAB GAME O CHAT
		if (tmpGame.GetTurn() != PlayerPrefs.GetInt("playId")) {
			GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton/ButtonDraw").SetActive(false);
		}
		else if(transform.GetComponent<Game>().isDrawed()){
			GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(0);
		}
		
		// The id was already copied onto this Game above, so LoadOldGame, whose Start reads it
		// from Main, finds it set.
		if (GameObject.Find ("Player").GetComponent<Game> ().GetId () != 0) {
			this.gameObject.AddComponent<LoadOldGame>(); //CARGA DE PARTIDA NO NUEVA
		}
		else {
			this.gameObject.AddComponent<NewGameStart>(); //INICIO DE NUEVA PARTIDA
		}
	}
	
	public void SetTurnedTile(bool ans) {
		tileTurned = ans;
	}
	
	public bool GetTurnedTile() {
		return tileTurned;
	}
}
