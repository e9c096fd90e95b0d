using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Confirms the board tile. It fixes the tile in its row, sends the move, then ends the turn,
/// forces a draw or lets play continue.
/// </summary>
public class OnPlayClick : MonoBehaviour 
{
	void Start ()
	{
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAME_JUGAR");
	}

	// Método que se ejecuta cuando se pulsa el botón de continuar
	void OnClick()
	{
		Game game = GameObject.Find("Main").GetComponent<Game>();
		int partida = game.GetId();
		
		// Buscamos la ficha de juego y eliminamos información innecesaria
		GameObject gameTile = GameObject.FindGameObjectWithTag("GameController");
		// Untagging means the next FindGameObjectWithTag returns only the next tile. Removing the
		// drag and click components pins this one.
		gameTile.transform.FindChild("Extra/turn").gameObject.SetActive(false);
		gameTile.tag = "Untagged";
		// ultficha takes the tile before lastNum changes below.
		gameTile.transform.parent.GetComponent<Fila>().ultficha = gameTile.GetComponent<FichaSprite>().GetNumFicha();
		Destroy(gameTile.GetComponent<UIDragObject>());
		Destroy(gameTile.GetComponent<OnTileClick>());

		// Si hemos sido los últimos coloreamos la ficha
		int numTile = gameTile.GetComponent<FichaSprite>().GetNumFicha();
		// Only tiles below ticketNumber take the owner's color.
		if(numTile < Constants.ticketNumber)
		{
			gameTile.transform.FindChild("Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = GetPlayerColor(gameTile.transform.parent.GetComponent<Fila>().owner);
		}

		// Obtenemos el número de fila donde se ha colocado la ficha
		int fila = int.Parse(gameTile.transform.parent.name.Substring(4));

		// Actualizamos la información de la ficha en el servidor (id, jugador, tipo de movimiento, ficha y fila en la que se coloca)
		ISFSObject obj = new SFSObject();
		obj.PutInt("partida", partida);
		obj.PutInt("usuario", PlayerPrefs.GetInt("playId"));
		obj.PutInt("tipo", 2);
		if(GameObject.Find("Main").GetComponent<Main>().GetTurnedTile())
		{
			// A turned tile is sent negated, for example 23 → -23.
			obj.PutInt("ficha", -numTile);
		}
		else
		{
			obj.PutInt("ficha", numTile);
		}
		// fila comes from the row name after its first four characters, so rows must be named like
		// "Fila12" → 12. int.Parse throws otherwise.
		obj.PutInt("fila", fila);
		obj.PutUtfString("message", Language.Get("HD_PUSH_MOV_MES"));
		obj.PutUtfString("title", Language.Get("HD_PUSH_MOV_TITL"));
		obj.PutUtfString("subtitle", Language.Get("HD_PUSH_MOV_SUB"));
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send( new ExtensionRequest( "savemov", obj ) );

		// Eliminamos el espacio que queda en la lista de fichas a colocar llamando a una función privada
		RemoveEmptySpace();

		// Y activamos el prefab de los menús
		GameObject container = GameObject.Find ("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
		container.SetActive(true);

		// Si era el último movimiento de la ronda hay que comprobar si el jugador se ha quedado sin fichas o si era el jugador que nos ha hecho establecer que la ronda era la última
		if(LastTileHasBeenPlaced())
		{
			// The round ends if this player called last or only the ticket remains. Otherwise a
			// forced draw follows.
			if(GameObject.Find("Main").GetComponent<Game>().getPlayerById(PlayerPrefs.GetInt("playId")).isLastCalled () || lastTileIsTicket())
			{
				ISFSObject roundEndData = new SFSObject();
				roundEndData.PutInt("partida", partida);
				roundEndData.PutInt("maxRound", game.GetMaxRound());
				roundEndData.PutInt("Round", game.GetRound());
				roundEndData.PutInt("ender", PlayerPrefs.GetInt("playId"));
				roundEndData.PutUtfString("message", Language.Get("HD_PUSH_END_MES"));
				roundEndData.PutUtfString("title", Language.Get("HD_PUSH_END_TITL"));
				roundEndData.PutUtfString("subtitle", Language.Get("HD_PUSH_END_SUB"));
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send( new ExtensionRequest( "roundend", roundEndData ) );
				game.setDrawed(false);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);
			} 
			else
			{
				ISFSObject put = new SFSObject();
				put.PutInt("partida", partida);
				put.PutInt("usuario", PlayerPrefs.GetInt("playId"));
				// true marks the automatic draw, unlike the draw button.
				put.PutBool("forced", true);
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send( new ExtensionRequest( "gettile", put ) );
				game.setDrawed(false);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);

				// Si es el último movimiento lanzamos una notificación out para limpiar las notificaciones y otra con mensaje de aviso de última ficha
				if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
				{
					Destroy (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
				}
				GameObject pop1 = NGUITools.AddChild(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject) Resources.Load ("PopUpMessage"));
				pop1.GetComponent<PopUpConfiguration>().ShowPopUp (1, Language.Get("HD_WARN_ULT_PEN"), string.Empty);
				// y notificamos al resto de la segunda ultficha
				ISFSObject obj2 = new SFSObject();
				obj2.PutInt("partida", partida);
				obj2.PutInt("usuario", PlayerPrefs.GetInt("playId"));
				obj2.PutInt("tipo", (int)Constants.SkipType.pass);
				obj2.PutInt("ficha", 0);
				obj2.PutInt("fila", 0);
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send( new ExtensionRequest( "savemov", obj2 ) );
			}
		}
		// Si no hemos colocado la última ficha comprobamos el tipo de ficha para lanzar las notificaciones correspondientes
		else
		{
			// Order matters: block buster, then an open block, then a non-double (not
			// doubleStunt), then doubleStunt, and finally a double.
			if(gameTile.GetComponent<FichaSprite>().GetNumFicha() == Constants.BlockBusterNumber)
			{
				// Notificación de bloqueo y bloqueo de huecos
				game.setBlockBusterOpen(true);
				game.setDrawed(true);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(0);
				// While any row is mandatory, NoPossibleMovements checks only mandatory rows.
				gameTile.transform.parent.GetComponent<Fila>().mandatory = true;
				
				// Notificaciones
				if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
				{
					Destroy (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
				}
				GameObject pop1 = NGUITools.AddChild(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject) Resources.Load ("PopUpMessage"));
				pop1.GetComponent<PopUpConfiguration>().ShowPopUp (1, Language.Get("HD_WARN_BLOCK"), string.Empty);
			}
			else if(game.isBlockBusterOpen())
			{
				// Liberando hueco de bloqueo
				game.setDrawed(true);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(0);
				// A double releases the block. lastNum takes its value, lines are added, and the
				// double count restarts at 1.
				if(gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo() == gameTile.GetComponent<FichaSprite>().GetNumFichaArriba())
				{
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaArriba();
					Fila row = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas/Fila" + fila).GetComponent<Fila>();
					TilesDrawer drawer = GameObject.Find("Main").GetComponent<TilesDrawer>();
					drawer.StartCoroutine(drawer.AddLinesToDoubleOnGameOwn(row));
					game.SetDoubleCount(1);
				}
				else if( GameObject.Find ("Main").GetComponent<Main>().GetTurnedTile() ) {
					// The free end becomes lastNum: a turned tile or a bottom matching the row
					// gives the top, otherwise the bottom. For example, lastNum 4 with bottom 4
					// and top 6 gives 6.
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaArriba();
					game.SetDoubleCount(0);
				}
				else if(gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo() == gameTile.transform.parent.GetComponent<Fila>().lastNum)
				{
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaArriba();
					game.SetDoubleCount(0);
				}
				else
				{
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo();
					game.SetDoubleCount(0);
				}
			}
			// Ficha de tiro libre
			else if(gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo() != gameTile.GetComponent<FichaSprite>().GetNumFichaArriba() && 
			        gameTile.GetComponent<FichaSprite>().GetNumFicha() != Constants.doubleStuntNumber)
			{
				// Play continues only with a double count of 1 or 2. Otherwise the turn ends and
				// the count resets.
				if(game.GetDoubleCount() < 1 || game.GetDoubleCount() > 2)
				{
					game.setDrawed(false);
					GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);
					game.SetDoubleCount(0);
				}
				else
				{
					game.setDrawed(true);
					GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(0);
				}
				// A normal tile clears the row's mandatory flag.
				gameTile.transform.parent.GetComponent<Fila>().mandatory = false;
				if( GameObject.Find ("Main").GetComponent<Main>().GetTurnedTile() ) {
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaArriba();
				}
				else if(gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo() == gameTile.transform.parent.GetComponent<Fila>().lastNum)
				{
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaArriba();
				}
				else
				{
					gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo();
				}
			}
			// Notificación de aviso de doble no cumplido
			else if(gameTile.GetComponent<FichaSprite>().GetNumFicha() == Constants.doubleStuntNumber)
			{
				game.setDrawed(false);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(2);
				// Uses the bottom regardless of orientation, and makes the row mandatory.
				gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo();
				gameTile.transform.parent.GetComponent<Fila>().mandatory = true;
				
				// Notificaciones
				if(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
				{
					Destroy (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
				}
				GameObject pop1 = NGUITools.AddChild(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject) Resources.Load ("PopUpMessage"));
				pop1.GetComponent<PopUpConfiguration>().ShowPopUp (1, Language.Get("HD_WARN_DOBLE"), string.Empty);
			}
			// Doble
			else
			{
				// Doubles let play continue until the count passes 2. After a third double, the
				// next normal tile ends the turn.
				game.AddDoubleCount();
				game.setDrawed(false);
				GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(2);
				gameTile.transform.parent.GetComponent<Fila>().lastNum = gameTile.GetComponent<FichaSprite>().GetNumFichaAbajo();
				gameTile.transform.parent.GetComponent<Fila>().mandatory = true;
				Fila row = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas/Fila" + fila).GetComponent<Fila>();
				TilesDrawer drawer = GameObject.Find("Main").GetComponent<TilesDrawer>();
				drawer.StartCoroutine(drawer.AddLinesToDoubleOnGameOwn(row));

				// Notificaciones
				if(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
				{
					Destroy (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
				}
				GameObject pop1 = NGUITools.AddChild(GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject) Resources.Load ("PopUpMessage"));
				pop1.GetComponent<PopUpConfiguration>().ShowPopUp (1, Language.Get("HD_WARN_DOBLE"), string.Empty);
			}
		}

		// Eliminamos la información de que habíamos volteado la ficha
		GameObject.Find ("Main").GetComponent<Main>().SetTurnedTile(false);

		// Y ordenamos al tablero que redibuje las disponibilidades una vez que ya tenemos información del movimiento
		GameObject.Find ("Main").GetComponent<TilesDrawer>().RedrawDisponibility();
	}
	
	/// <summary>
	/// True when no slots remain, or one remains holding the ticket. A single remaining slot must
	/// hold a tile.
	/// </summary>
	private bool LastTileHasBeenPlaced()
	{
		GameObject container = GameObject.Find ("UI Fichas/Camera/Anchor/Panel/Tiles");
		
		if(container.transform.childCount > 1)
		{
			return false;
		}
		else
		{
			if(container.transform.childCount == 1)
			{
				if(container.transform.GetChild(0).GetChild(0).GetComponent<FichaSprite>().numFicha == Constants.ticketNumber)
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	private bool lastTileIsTicket()
	{
		GameObject container = GameObject.Find ("UI Fichas/Camera/Anchor/Panel/Tiles");

		if(container.transform.childCount == 1 && container.transform.GetChild(0).GetChild(0).GetComponent<FichaSprite>().numFicha == Constants.ticketNumber)
		{
			return true;
		}

		return false;
	}

	// Método para mover todas las fichas restantes una posición hacia atrás y cubrir el hueco de la ficha jugada
	private void RemoveEmptySpace()
	{
		GameObject container = GameObject.Find ("UI Fichas/Camera/Anchor/Panel/Tiles");
		{
			// Shifts tiles into the gap. For example, with pos0–pos3 and pos1 empty, pos2 moves to
			// pos1 and pos3 to pos2, then pos3 is removed. The bound keeps i + 1 in range.
			GameObject.Find ("Main").GetComponent<TilesDrawer>().RemoveCollum();

			// Buscamos el hueco y desplazamos las fichas siguientes
			bool find = false;
			for (int i = 0; i < container.transform.childCount - 1; i++)
			{
				if(!find)
				{
					if(container.transform.FindChild("pos"+i).childCount == 0)
					{
						find = true;
						if(container.transform.FindChild("pos"+(i+1)).childCount > 0)
						{
							container.transform.FindChild("pos"+(i+1)).GetChild(0).parent = container.transform.FindChild("pos"+i);
							container.transform.FindChild("pos"+(i)).GetChild(0).localPosition = new Vector3(0,0,0);
						}
					}
				}
				// Una vez encontrado el hueco seguimos desplazando las fichas restantes
				else
				{
					if(container.transform.FindChild("pos"+(i+1)).childCount > 0)
					{
						container.transform.FindChild("pos"+(i+1)).GetChild(0).parent = container.transform.FindChild("pos"+i);
						container.transform.FindChild("pos"+i).GetChild(0).localPosition = new Vector3(0,0,0);
					}
				}
			}
			
			// Y eliminamos la última para completar el desplazamiento
			Transform lastSlot = container.transform.FindChild("pos"+(container.transform.childCount - 1));
			// Reparented out first because Destroy is deferred to frame end.
			// LastTileHasBeenPlaced, called next in OnClick, needs childCount already reduced.
			lastSlot.parent = PoolManager.Pools["FichasMano"].transform;
			Destroy(lastSlot.gameObject);
		}
		NGUITools.MarkParentAsChanged(container);
		// Changing alpha and back makes NGUI refresh the panel after the tiles move.
		NGUITools.FindInParents<UIPanel>(container).alpha = 0.99f;
		NGUITools.FindInParents<UIPanel>(container).alpha = 1f;
	}

	// Método privado que devuelve el color del jugador con un id determinado
	private Color GetPlayerColor(int id)
	{
		// Player numbers 1–5 match ShowGameInfo's panel colors. Any other number gives white.
		if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 1) {
			return Color.green;
		}
		else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 2) {
			return Color.blue;
		}
		else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 3) {
			return Color.yellow;
		}
		else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 4) {
			return Color.red;
		}
		else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 5) {
			return Color.cyan;
		}
		else 
		{
			return Color.white;
		}
	}

	public void ResetPanel()
	{
		GameObject.Find("UI Board/Camera/Anchor/PanelNotifications").GetComponent<UIPanel>().widgetsAreStatic = true;
	}
}
