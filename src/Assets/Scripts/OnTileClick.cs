/*
 * Lets a rack tile be picked up and either reordered among the rack slots or dragged onto the
 * board, where line previews are shown and the tile is dropped on one of them. One State field
 * links the NGUI callbacks OnPress, OnDrag and OnDoubleClick with Update. Pressing detaches the
 * tile and raises it. Dragging below a fixed height shuffles neighbouring rack tiles into the free
 * slot, and dragging above it spawns transparent previews on eligible lines. Releasing either
 * springs the tile into the first empty slot or attaches it where a raycast hits. Previews carry
 * the tag "MainCamera" and return to the "FichasTransp" pool, and a tile placed on a line is
 * tagged "GameController".
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class OnTileClick : MonoBehaviour 
{
	/// <summary>
	/// Drag lifecycle. InItsPlace and Clicked mean the tile rests in the rack, BeingDrag means it
	/// moves over the rack, OnBoard means it moves over the board, and PlacedOnBoard and Placed
	/// follow a release over the board.
	/// </summary>
	private enum State
	{
		InItsPlace,
		BeingDrag,
		Realeased,
		Clicked,
		OnBoard,
		Placed,
		PlacedOnBoard
	};
	
	/// <summary>
	/// Starts as InItsPlace, the enum's first value and so the field's default.
	/// </summary>
	private State state;
	private int initialPos;

	private Transform panelFichas;
	private Transform ficha;
	private GameObject info;
	
	private Transform tablero;
	private UIPanel panel;
	
	/// <summary>
	/// Converts screen pixels to a layout 2048 units high; for example, a 768-pixel-high screen
	/// gives about 2.667.
	/// </summary>
	private float rescaleProportion;
	/// <summary>
	/// Height over width; for example, 768/1024 gives 0.75.
	/// </summary>
	private float screenProportion;
	
	private float initialTileScale = 1f;
	/// <summary>
	/// Slot pitch is initialTileSize plus betweenTilesPixels (161), and these sizes are divided by
	/// 1024 wherever they are compared with world positions.
	/// </summary>
	private float initialTileSize = 121f;
	private float betweenTilesPixels = 40f;

	void Start ()
    {
		panelFichas = GameObject.Find ("UI Fichas/Camera/Anchor/Panel").transform.FindChild("Tiles");
		rescaleProportion = 2048f/Screen.height;
		screenProportion = (float)Screen.height / (float)Screen.width;

		tablero = GameObject.Find(Constants.TABLERO).transform;
		panel = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications").GetComponent<UIPanel>();

		// FindChild is used because GameObject.Find only returns active objects, and this menu may
		// start hidden.
		info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
	}
	
	private void OnDoubleClick()
	{
		// A tile already placed on a line keeps its orientation.
		if (state != State.Placed)
			transform.GetComponent<FichaSprite> ().RotaFichaEnGrados (180);
    }
	
	private void OnPress(bool isDown)
	{
		if (!isDown) {
			//Recuperar el aplanado de la ficha:
			GetComponent<FichaSprite>().depthOffset = 0;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

			// A placed tile is hung from the board again so that it moves with the board.
			if (state == State.Placed) {
				AttachFichaToParent (GameObject.Find (Constants.TABLERO).transform);
			}
			
			GameObject.Find(Constants.TABLERO).GetComponent<CameraMove>().SetBeingDragged(false);
			
			if (state == State.BeingDrag) {
				// Released over the rack: the tile drops into the first empty slot and springs
				// there. The pending AllowToDrag is stopped so that it cannot re-enable dragging
				// afterwards.
				AttachFichaToParent (FindEmptySlot ());
				
				StopCoroutine ("StartSpringPosition");
				StartCoroutine ("StartSpringPosition", transform);
				
				StopCoroutine ("AllowToDrag");
				
				// localRotation.z is a quaternion component. A 180-degree turn about z gives z =
				// 1, and -180 gives z = -1, so these snap to 180 degrees; anything else snaps
				// upright.
				if (transform.FindChild ("Pieza").localRotation.z < -0.01 || transform.FindChild ("Pieza").localRotation.z >= 1) {
					GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados (180);
				} else {
					GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados (0);
				}
				
				// With dragging disabled, the next press goes through OnPress again and board
				// swiping resumes.
				transform.GetComponent<UIDragObject>().enabled = false;
				GameObject.Find(Constants.TABLERO).GetComponent<CameraMove>().SetIsSwipe(true);
				
				state = State.InItsPlace;
			
			} else if (state == State.OnBoard) {
				state = State.PlacedOnBoard;
				info.SetActive(true);
				AttachFichaToParent(GameObject.Find(Constants.TABLERO).transform);
				transform.localScale = new Vector3(0.6f, 0.6f, 1f);
	
				//Finding Collider:
				Ray ray = GameObject.Find("UI Board/Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				// Raycast from the board camera at the pointer, limited to a distance of 4.
				if (Physics.Raycast(ray, out hit, 4)) {
					if(hit.collider.GetComponent<PanelAlphaSimulator>()!=null)
					{
						Debug.Log(hit.collider.name);
						Debug.Log(hit.collider.GetComponent<PanelAlphaSimulator>().alpha);
						// A preview whose alpha equals 0.3f is a valid target, and the tile takes
						// its parent and position.
						if( hit.collider.GetComponent<PanelAlphaSimulator>().alpha == 0.3f)
						{
							AttachFichaToParent(hit.collider.transform.parent);
							transform.localPosition = hit.collider.transform.localPosition;
							int numFicha = GetComponent<FichaSprite>().GetNumFicha();
	
							Fila fil = hit.collider.transform.parent.GetComponent<Fila>();
							fil.AddCont();
	
							// Rotation follows the line's angle. For a line at 90 degrees, a plain
							// tile whose bottom value equals lastNum gets -90+180 = 90, and one
							// that matches on top gets -90. Doubles and BlockBuster get -90+90 =
							// 0.
							if(numFicha == Constants.BlockBusterNumber)
							{
								transform.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-fil.angle+90);
							}
							else if(numFicha == Constants.doubleStuntNumber)
							{
								transform.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-fil.angle);
							}
							else if(numFicha != Constants.ticketNumber)
							{
								if(transform.GetComponent<FichaSprite>().GetNumFichaAbajo() == transform.GetComponent<FichaSprite>().GetNumFichaArriba())
								{
									transform.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-fil.angle+90);
								}
								else
								{
									if(fil.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaAbajo())
										transform.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-fil.angle+180);
									else
										transform.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-fil.angle);
								}
							}
	
							// Once the tile is placed, every preview is removed from its line
							// count and returned to the pool.
							GameObject[] atach = GameObject.FindGameObjectsWithTag("MainCamera");
							foreach(GameObject fich in atach)
							{
								fich.transform.parent.GetComponent<Fila>().RemoveCont();
								PoolManager.Pools["FichasTransp"].Despawn(fich.transform);
								fich.transform.parent = PoolManager.Pools["FichasTransp"].transform;
							}
							
							// Marks this tile as the one placed this turn; any new press clears
							// the mark.
							transform.tag = "GameController";
							
							if(GameObject.Find("Main").GetComponent<Game>().GetTurn() == PlayerPrefs.GetInt("playId"))
							{
								GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(1);
							}
							
							// The first tile on an empty line (lastNum -1), when it is a plain
							// non-double below ticketNumber, shows the turn icon so it can be
							// flipped.
							if(fil.lastNum == -1 && numFicha < Constants.ticketNumber && isTileNotDouble(numFicha)){
								ShowOptions(numFicha);
							}
							
							state = State.Placed;
						}
						else if(hit.collider.GetComponent<FichaSprite>().GetNumFicha() == Constants.doubleStuntNumber && GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().isButtonActive() && CanDoubleStuntBePlayed(transform.GetComponent<FichaSprite>()))
						{
							GameObject.Find("Main").GetComponent<TilesDrawer>().numForStunts = new ArrayList();
							
							ISFSObject dataTO = new SFSObject();
							dataTO.PutInt("partida", GameObject.Find ("Main").GetComponent<Game>().GetId());
							dataTO.PutInt ("usuario", PlayerPrefs.GetInt("playId"));
							dataTO.PutInt ("tile", transform.GetComponent<FichaSprite>().GetNumFicha ());
							
							GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().
								Send( new ExtensionRequest("stealtile", dataTO));
						}
						else   
						{
							// No valid target: the tile stays raised above the board.
							transform.GetComponent<FichaSprite>().depthOffset = 4;
						}
			
					}
	
				}
				// Previews and "locura" objects are cleared on every board release, whether or not
				// the raycast hit.
				GameObject[] atach2 = GameObject.FindGameObjectsWithTag("MainCamera");
				foreach(GameObject fich2 in atach2)
				{
					fich2.transform.parent.GetComponent<Fila>().RemoveCont();
					PoolManager.Pools["FichasTransp"].Despawn(fich2.transform);
					fich2.transform.parent = PoolManager.Pools["FichasTransp"].transform;
				}

				GameObject[] locuras = GameObject.FindGameObjectsWithTag("locura");
				foreach(GameObject locura in locuras)
					Destroy(locura);
			}
			
		} else {
			//Quitando el aplanado de la ficha:
			GetComponent<FichaSprite>().depthOffset = 4;

			HideOptions();
			
			// Only one tile holds the "placed" tag at a time, so the previous holder is released.
			if (GameObject.FindGameObjectWithTag ("GameController") != null) {
				GameObject.FindGameObjectWithTag ("GameController").tag = "Untagged";
			}
			
			GameObject.Find(Constants.TABLERO).GetComponent<CameraMove>().SetBeingDragged(true);
			
			// From the rack, the tile is detached to the drag parent and dragging starts on a
			// later frame through AllowToDrag.
			if (state == State.InItsPlace || state == State.Clicked) {
				StopCoroutine ("AllowToDrag");
				transform.GetComponent<UIDragObject>().enabled = false;
				
				AttachFichaToParentWithReset();
				StartCoroutine ("AllowToDrag");
				
				state = State.BeingDrag;
			}
			else if(state == State.OnBoard || state == State.PlacedOnBoard)
			{
				AttachFichaToParent();
				state = State.OnBoard;
			}
			else if(state == State.Placed)
			{
				if(transform.parent.GetComponent<Fila>()!=null)
				{
					transform.parent.GetComponent<Fila>().RemoveCont();
				}
				
				GameObject[] locuras2 = GameObject.FindGameObjectsWithTag("locura");
				foreach(GameObject locura2 in locuras2)
				{
					Destroy(locura2);
				}
				
				AttachFichaToParent();
				if(GameObject.Find("Main").GetComponent<Game>().GetTurn() == PlayerPrefs.GetInt("playId"))
				{
					ButtonManager button = GameObject.Find ("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>();
					if(GameObject.Find("Main").GetComponent<Game>().isDrawed())
					{
						button.ChangeButton(0);
					}
					else
					{
						button.ChangeButton(2);
					}
				}
			}
		}
	}
	
	private void AttachFichaToParent(Transform padre)
	{
		//Asignar nuevo padre a la ficha.
		transform.parent = padre;

		//Reordenar padre para que esté visible.
		NGUITools.MarkParentAsChanged(padre.gameObject);
		// The parent's whole hierarchy, tile included, takes the parent's layer so that the camera
		// for that layer renders it.
		SetLayerRecursively(padre.gameObject, padre.gameObject.layer);
	}
	
	
	private void AttachFichaToParent()
	{
		// The object named "GameObject" is the free-floating drag parent.
		AttachFichaToParent(GameObject.Find ("GameObject").transform);
	}
	
	private void AttachFichaToParentWithReset()
	{
		// The old SpringPosition is destroyed first so that it cannot pull the tile back toward
		// the slot it left.
		Destroy(GetComponent<SpringPosition>());
		transform.localPosition = Vector3.zero;
		AttachFichaToParent();
	}
	
	static public void SetLayerRecursively(GameObject go, int layerNumber) {	
		// Passing true includes inactive children.
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) {
			trans.gameObject.layer = layerNumber;
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		// Below this world height the tile is over the rack, and above it the tile is over the
		// board.
		if(transform.position.y < -0.3828f)
		{
			// Coming back from the board, the menu reappears, the tile shrinks to rack scale and
			// the board previews are removed.
			if( state == State.OnBoard || state == State.PlacedOnBoard )
			{	
				info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
				info.SetActive(true);
			
				transform.localScale = new Vector3(1f/1024f, 1f/1024f, 1f/1024f);
			
				GameObject[] atach = GameObject.FindGameObjectsWithTag("MainCamera");
				foreach(GameObject fich in atach)
				{
					fich.transform.parent.GetComponent<Fila>().RemoveCont();
					PoolManager.Pools["FichasTransp"].Despawn(fich.transform);
					fich.transform.parent = PoolManager.Pools["FichasTransp"].transform;
				}
				GameObject[] locuras = GameObject.FindGameObjectsWithTag("locura");
				foreach(GameObject locura in locuras)
				{
					Destroy(locura);
				}
			}
			
			state=State.BeingDrag;
			Transform emptySlot;
			Transform slot = FindEmptySlot();

			// Dragging right past the empty slot moves the next tile into it. The threshold is (40
			// + 121/2)/1024, about 0.098 world units.
			if(delta.x > 0)
			{
				Transform slotN = FindNextEmptySlot(slot);
				if(slotN!=null){
					if( slotN.childCount > 0)
					{
						emptySlot = slotN.GetChild(0);
							
						if(transform.position.x > slot.position.x + (betweenTilesPixels + initialTileSize/2)/1024)
						{
							emptySlot.parent = slot;
							StopCoroutine("StartSpringPosition");
							StartCoroutine("StartSpringPosition", emptySlot);
						}
					}
				}
			}
			else if(delta.x < 0)
			{
				// Dragging left mirrors this: once the tile passes the same distance left of the
				// empty slot, the previous slot's tile moves into it.
				Transform slotAnt = FindPreviousEmptySlot(slot);
				if( slotAnt!=null)
				{
					emptySlot = slotAnt.GetChild(0);
			
					if(transform.position.x < slot.position.x - (betweenTilesPixels + initialTileSize/2)/1024)
					{
						emptySlot.parent = FindEmptySlot();
						StopCoroutine("StartSpringPosition");
						StartCoroutine("StartSpringPosition", emptySlot);
					}
				}
			}
		}	
		
		else
		{
			info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
			// Previews are built once on entry to the board, from the rack (BeingDrag), from a
			// placed state, or while still OnBoard with the menu visible. State becomes OnBoard
			// and the menu is hidden, so later drag events skip this.
			if( state == State.BeingDrag || state == State.Placed || (state == State.OnBoard && info.activeSelf ))
			{
				info.SetActive(false);
				float escalatablero = GameObject.Find(Constants.TABLERO).transform.localScale.x;
				// Board scale is applied; for example, a board scale of 1 gives 0.6/1024.
				transform.localScale = new Vector3(0.6f * escalatablero/1024, 0.6f * escalatablero/1024, 1f/1024);
				if(transform.GetComponent<FichaSprite>().GetNumFicha() != Constants.ticketNumber && PlayerPrefs.GetInt("playId") == GameObject.Find("Main").GetComponent<Game>().GetTurn())
				{
					ArrayList lineMandatory = LineIsMandatory();
					// Mandatory lines take precedence: when any exist, previews appear only on
					// them.
					if(lineMandatory.Count > 0)
					{
						for(int t=0; t<lineMandatory.Count; t++)
						{
							Fila filaAux = (Fila)lineMandatory[t];
							// A line accepts the tile when either half equals the line's last
							// number, when the tile number is above ticketNumber, or when the line
							// is empty (-1).
							if(filaAux.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaAbajo() 
								|| filaAux.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaArriba() 
								|| transform.GetComponent<FichaSprite>().GetNumFicha() > Constants.ticketNumber 
								|| filaAux.lastNum == -1 )
							{
								if(CheckBlockBusterAvailabilityIfNeeded(filaAux))
								{
									TilesDrawer tileDrawer = GameObject.Find("Main").GetComponent<TilesDrawer>();
									tileDrawer.StartCoroutine(
										tileDrawer.AddTileToLine(transform.GetComponent<FichaSprite>().GetNumFicha(), filaAux, "Transp", false, true)
										);
								}
							}
						}
					}
					else
					{
						// Lines are looked up as Fila1 to FilaN, so CountGameLines must match
						// consecutively numbered names.
						for(int lineCnt =0; lineCnt < CountGameLines(); lineCnt++)
						{
							Fila lin = GameObject.Find(Constants.TABLERO + "/ContainerFilas/Fila"+(lineCnt+1)).GetComponent<Fila>();
												
							// While doubles are pending, only a double whose value equals lastNum
							// is previewed, on an open or own line.
							if(GameObject.Find("Main").GetComponent<Game>().GetDoubleCount() > 0)
							{
								if(lin.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaAbajo() 
									&& transform.GetComponent<FichaSprite>().GetNumFichaAbajo()==transform.GetComponent<FichaSprite>().GetNumFichaArriba()
									&& (lin.open || lin.owner == PlayerPrefs.GetInt("playId")) )
								{
									TilesDrawer tileDrawerDobles = GameObject.Find("Main").GetComponent<TilesDrawer>();
										tileDrawerDobles.StartCoroutine(
											tileDrawerDobles.AddTileToLine(transform.GetComponent<FichaSprite>().GetNumFicha(), lin, "Transp", false, true)
											);
								}
								
							}
							else if(lin.open || lin.owner == PlayerPrefs.GetInt("playId"))
							{
								if(lin.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaAbajo()  
									|| lin.lastNum == transform.GetComponent<FichaSprite>().GetNumFichaArriba()
									|| transform.GetComponent<FichaSprite>().GetNumFicha() > Constants.ticketNumber
									|| lin.lastNum == -1 )
								{
									if(CheckBlockBusterAvailabilityIfNeeded(lin))
									{
										TilesDrawer tileDrawer2 = GameObject.Find("Main").GetComponent<TilesDrawer>();
										tileDrawer2.StartCoroutine(
											tileDrawer2.AddTileToLine(transform.GetComponent<FichaSprite>().GetNumFicha(), lin, "Transp", false, true)
										);
									}
								}
							}
						}
					}
				}
			}
			state=State.OnBoard;
		}
	}
	
	private void Update()
    {
		if (state == State.BeingDrag) {
			if (panelFichas != null) {
				Transform emptySlot = null;
	
				//Calcular máx:
				int itemsInPanel = panelFichas.GetChildCount();
				// Example with 10 rack items on a 1024x768 screen. The margin is 32*(5-2.25*0.75)
				// = 106, and 2*106 + 161*10 - 1024*2.667 - 40 is negative. maxX therefore clamps
				// to 0 and the rack cannot scroll.
				float sizeMultiplicator = betweenTilesPixels + initialTileSize;
				
				const float XCOORDINATE = 32f;
				float margin = XCOORDINATE * (5f -2.25f * screenProportion);
				float maxX = Mathf.Clamp (2 * margin + sizeMultiplicator * itemsInPanel - Screen.width * rescaleProportion - betweenTilesPixels, 0f, float.MaxValue);
				
				// Near the left screen edge, the rack scrolls right by 5 each frame within [-maxX,
				// 0], and the previous tile may shift into the empty slot.
				if (transform.position.x + 1f/screenProportion < sizeMultiplicator/1024) {
					float posX = Mathf.Clamp (panelFichas.localPosition.x + 5, -maxX, 0);
					panelFichas.localPosition = new Vector3 (posX, panelFichas.localPosition.y, panelFichas.localPosition.z);
					Transform emptySlot2 = FindEmptySlot();
	
					Transform slotP = FindPreviousEmptySlot (emptySlot2);
					if(slotP!=null)
					{
						emptySlot = slotP.GetChild (0);
							
						if(transform.position.x < emptySlot2.position.x -  (betweenTilesPixels + initialTileSize/2)/1024)
						{
							emptySlot.parent = FindEmptySlot();
							StopCoroutine("StartSpringPosition");
							StartCoroutine("StartSpringPosition", emptySlot);
						}
					}
				}	
				else if ((1f)/screenProportion - transform.position.x < sizeMultiplicator/1024) {
						
					float posX2 = Mathf.Clamp (panelFichas.localPosition.x - 5, -maxX, 0);
					panelFichas.localPosition = new Vector3 (posX2, panelFichas.localPosition.y, panelFichas.localPosition.z);
					Transform emptySlot3 = FindEmptySlot();
						
					Transform slotN = FindNextEmptySlot(emptySlot3);
					if(slotN!=null)
					{
						emptySlot = slotN.GetChild (0);
							
						if(transform.position.x > emptySlot3.position.x + (betweenTilesPixels + initialTileSize/2)/1024)
						{
							emptySlot.parent = emptySlot3;
							StopCoroutine("StartSpringPosition");
							StartCoroutine("StartSpringPosition", emptySlot);
						}
					}
				}
			}
		} else if (state == State.OnBoard) {
			if (tablero == null) {
				tablero = GameObject.Find (Constants.TABLERO).transform;
			}
			
			//Mover tablero
			if( transform.position.x < -.5f )
			{
				tablero.localPosition = new Vector3(tablero.localPosition.x + 25f, tablero.localPosition.y, tablero.localPosition.z);
			}
			else if( transform.position.x > .5f )
			{
				tablero.localPosition = new Vector3(tablero.localPosition.x - 25f, tablero.localPosition.y, tablero.localPosition.z);
			}
			
			if( transform.position.y < -.3f )
			{
				tablero.localPosition = new Vector3(tablero.localPosition.x, tablero.localPosition.y + 25f, tablero.localPosition.z);
			}
			else if( transform.position.y > .7f )
			{
				tablero.localPosition = new Vector3(tablero.localPosition.x, tablero.localPosition.y - 25f, tablero.localPosition.z);
			}
		}
		
	}
	
	/// <summary>
	/// Scans pos0 to posN-1 in order, returns the first slot without a child and returns null when
	/// the rack is full.
	/// </summary>
	private Transform FindEmptySlot() {
		if (panelFichas == null) {
			panelFichas = GameObject.Find ("UI Fichas/Camera/Anchor/Panel").transform.FindChild("Tiles");
		}
		
		for(int t = 0; t < panelFichas.GetChildCount(); t++)
		{
			Transform emptySlot = panelFichas.FindChild("pos"+(t).ToString());
			if(emptySlot.GetChildCount() == 0)
			{
				return emptySlot;
			}
		}
		
		return null;
	}
	
	private Transform FindNextEmptySlot()
	{
		return FindNextEmptySlot(FindEmptySlot());
	}
	
	private Transform FindPreviousEmptySlot()
	{
		return FindPreviousEmptySlot(FindEmptySlot());
	}
	
	private Transform FindNextEmptySlot(Transform t)
	{
		if(t==null)
			return null;
		
        // Strips the three-character "pos" prefix, so "pos4" gives 4 and the next slot is "pos5".
        // The last slot has no next.
        int pos = System.Int32.Parse(t.name.Substring(3));
		if(pos < panelFichas.GetChildCount()-1)
		{
			return panelFichas.FindChild("pos" + (pos+1));
		}
		return null;
	}
	
	private Transform FindPreviousEmptySlot(Transform t)
	{
		int pos = System.Int32.Parse(t.name.Substring(3));
		if(pos > 0)
		{
			return panelFichas.FindChild("pos" + (pos-1));
		}
		return null;
	}
	
	private IEnumerator AllowToDrag()
	{
		// Resumes on a later frame so that the press which started this finishes before
		// UIDragObject is enabled.
		yield return new WaitForSeconds (0);
		
		transform.GetComponent<UIDragObject>().enabled = true;
		// Forwards the press so that UIDragObject starts dragging without a second touch, moving
		// the drag parent.
		transform.GetComponent<UIDragObject>().OnPress(true);
		GameObject.Find(Constants.TABLERO).GetComponent<CameraMove>().SetIsSwipe(false);
		
		transform.GetComponent<UIDragObject>().target = transform.parent;
		state = State.BeingDrag;
	}
	
	private void ResetState()
	{
		// Only the first object tagged "Respawn" is untagged and switched off.
		GameObject[] anterior = GameObject.FindGameObjectsWithTag ("Respawn");
		if( anterior.Length != 0)
		{
			anterior[0].tag = "Untagged";
			anterior[0].GetComponent<FichaSprite>().Apagar();
		}
	}
	
	public int CountGameLines(){
		int count = 0;
		
		Transform container = GameObject.Find (Constants.TABLERO + "/ContainerFilas").transform;
		
		// Counts children of ContainerFilas whose names contain "Fila".
		for(int i = 0; i < container.childCount; i++)
		{
			if(container.GetChild(i).name.Contains("Fila"))
				count++;
		}
		
		return count;
	}
	
	public bool isBeingDragged(){
		// True while the tile moves over the rack or the board.
		return state == State.BeingDrag || state == State.OnBoard;
	}
	
	public ArrayList LineIsMandatory(){
		ArrayList lineArray = new ArrayList();
		
		Transform container = GameObject.Find (Constants.TABLERO + "/ContainerFilas").transform;
		
		for(int i = 0; i < container.childCount; i++)
		{
			// Each child of ContainerFilas must carry a Fila component here.
			if(container.GetChild(i).GetComponent<Fila>().mandatory)
				lineArray.Add(container.GetChild(i).GetComponent<Fila>());
		}
		
		return lineArray;
	}
	
	public void ShowOptions(int tile)
	{
		transform.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_RotarPieza";
		transform.FindChild("Extra/turn").gameObject.SetActive(true);
		// OnTurnClick and BoxCollider are added only the first time, so repeated calls don't stack
		// components.
		if(transform.FindChild("Extra/turn").GetComponent<OnTurnClick>() == null)
		{
			transform.FindChild("Extra/turn").gameObject.AddComponent<OnTurnClick>();
		}
		
		if(transform.FindChild("Extra/turn").GetComponent<BoxCollider>() == null)
		{
			transform.FindChild("Extra/turn").gameObject.AddComponent<BoxCollider>();
		}
	}
	
	public void HideOptions()
	{
		transform.FindChild("Extra/turn").gameObject.SetActive(false);
	}
	
	public void ResetPanel()
	{
		panel.widgetsAreStatic = true;	
	}
	
	private IEnumerator StartSpringPosition(Transform ficha)
	{
		// The panel is unfrozen so the spring animates. Because callers stop this coroutine by
		// name before restarting it, a new spring cancels the pending refreeze after one second.
		NGUITools.FindInParents<UIPanel>(ficha.gameObject).widgetsAreStatic = false;
		Destroy(ficha.GetComponent<SpringPosition>());
		ficha.gameObject.AddComponent<SpringPosition>();
		yield return new WaitForSeconds(1);
		NGUITools.FindInParents<UIPanel>(ficha.gameObject).widgetsAreStatic = true;
	}
	
	private bool CheckBlockBusterAvailabilityIfNeeded(Fila lin){
		// BlockBuster is previewed on a line only if some tile still in the rack matches the
		// line's last number or is a double stunt. Other tiles always pass.
		if(transform.GetComponent<FichaSprite>().GetNumFicha() == Constants.BlockBusterNumber)
		{
			if(OtherPlaceableTile(lin)){
				return true;
			}
			return false;
		}
		return true;
	}
	
	private bool OtherPlaceableTile(Fila lin){
		if (panelFichas == null) {
				panelFichas = GameObject.Find ("UI Fichas/Camera/Anchor/Panel").transform.FindChild("Tiles");
		}
		
		// The dragged tile has left the rack, so only the remaining tiles are checked.
		for(int t = 0; t < panelFichas.childCount; t++)
		{
			Transform oneFich = panelFichas.GetChild(t);
			if(oneFich.childCount > 0)
			{
				if(oneFich.GetChild(0).GetComponent<FichaSprite>().GetNumFichaArriba()==lin.lastNum 
					|| oneFich.GetChild(0).GetComponent<FichaSprite>().GetNumFichaAbajo()==lin.lastNum 
					|| oneFich.GetChild(0).GetComponent<FichaSprite>().GetNumFicha()==Constants.doubleStuntNumber)
					{
	
						return true;
					}
			}
		}
		return false;
	}
	
	private bool CanDoubleStuntBePlayed(FichaSprite tile){
		ArrayList numForStunts = GameObject.Find("Main").GetComponent<TilesDrawer>().numForStunts;
		// Exactly two stored numbers are needed, and they match the tile's halves in either order.
		// For example, [3,5] accepts both 3/5 and 5/3.
		if(numForStunts.Count==2){
			if((int)numForStunts[0]==tile.GetNumFichaArriba() && (int)numForStunts[1]==tile.GetNumFichaAbajo() || 
				(int)numForStunts[1]==tile.GetNumFichaArriba() && (int)numForStunts[0]==tile.GetNumFichaAbajo()){
				return true;
			}		
			return false;
		}
		else{
			return false;
		}
	}
	
	private bool isTileNotDouble(int fic){
		// Linear search of Constants.doubleList; a match means the tile is a double.
		for(int i = 0 ; i<Constants.doubleList.Length ; i++){
			if(Constants.doubleList[i]==fic){
				return false;
			}
		}
		return true;
	}
}
