/*
 * Draws a tile board and the local player's hand with NGUI, pooled objects and iTween. LoadGame
 * builds one Fila row per entry of its row arrays, places the central tile and spawns the hand
 * slots. It then replays each row's tiles through AddTileToLine, waiting for each before the next,
 * and finishes with RedrawDisponibility, keeping isLoaded false the whole time. AddTileToLine
 * orients each tile by comparing its halves with the row's lastNum and writes lastNum, ultficha
 * and mandatory back to the Fila; RedrawDisponibility reads these to pick each row's end icon. The
 * col counter is shared by LoadGame, AddTileToPlayerHand and RemoveCollum to place hand slots 161
 * units apart and to show the scroll slider once they overflow.
 */
using UnityEngine;
using System.Collections;
using System;
using SmartFoxClientAPI.Data;
using System.Collections.Generic;

public class TilesDrawer : MonoBehaviour 
{
	Transform tablero;
	GameObject containerIconos;
	Transform panelFichas;
	GameObject miPrefab;
	Transform filasContainer;
	/// <summary>
	/// Number of hand slots laid out so far. Slot n sits at initX + n*161, and the slider is shown
	/// once col*161 reaches the visible UI width. Only LoadGame resets it to 0.
	/// </summary>
	int col;
	/// <summary>
	/// AddTileToLine appends to this list in two cases: when a tile lands on a row whose lastNum is
	/// -1, and when a doubleStunt tile replaces a row's lastNum (the old value is appended).
	/// </summary>
	public ArrayList numForStunts;
	GameObject menuInf;
	/// <summary>
	/// False while LoadGame runs; Start sets it to true.
	/// </summary>
	public bool isLoaded;
	
	// Use this for initialization
	void Start ()
	{
		isLoaded = true;
		// All lookups are by scene path and run once, so the named objects must exist when Start
		// runs; LoadGame and the other methods rely on these fields.
		filasContainer = GameObject.Find("ContainerFilas").transform;
		containerIconos = GameObject.Find(Constants.TABLERO+"/ContainerMarcador");
		tablero = GameObject.Find(Constants.TABLERO).transform;
		panelFichas = GameObject.Find("UI Fichas/Camera/Anchor/Panel").transform.FindChild("Tiles");

		miPrefab = (GameObject)Resources.Load("Ficha");

		menuInf = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion");
			
		numForStunts = new ArrayList();
	}

	/// <summary>
	/// Rebuilds the whole board from parallel per-row arrays. ang gives each row's angle, own its
	/// owner id, sta its open flag, last its last number and cont its tile count, while fichas[i]
	/// is an int[] of the tile numbers to replay. platil lists the hand tiles and center the
	/// central tile. Every row array needs at least ang.Length entries.
	/// </summary>
	public IEnumerator LoadGame(int center, int[] platil, float[] ang, int[] cont, int[] last, ArrayList fichas, int[] own, bool[] sta)
	{

		isLoaded = false;

		Game game = GameObject.Find("Main").GetComponent<Game>();

		for (int i=0; i<ang.Length; i++) {
			GameObject fila = new GameObject("Fila"+(i+1));
			fila.transform.parent = GameObject.Find(Constants.TABLERO+"/ContainerFilas").transform;
			fila.transform.localScale = new Vector3(1f,1f,1f);
			fila.AddComponent<Fila>();
			int[] fic = (int[]) fichas[i];
			// The starting count leaves out the tiles in fic, because those are replayed below
			// through AddTileToLine, which calls AddCont once per tile.
			fila.GetComponent<Fila>().InitializeFila(i+1, own[i], sta[i], last[i], cont[i]-fic.Length, ang[i], false, 0);

			// A player's marker in ContainerMarcador is turned to a row's angle only for rows that
			// have an owner and an index no greater than GetNumOfPlayers. The local player's
			// marker, matched on the playId pref, gets a black background.
			if(own[i]!=0 && i<=game.GetNumOfPlayers()){
				containerIconos.transform.FindChild("Cont"+game.getPlayerNumById(own[i])+"/Pos").rotation = Quaternion.Euler(new Vector3(0,0,-ang[i]));
				if(own[i]==PlayerPrefs.GetInt("playId"))
				{
					containerIconos.transform.FindChild("Cont"+game.getPlayerNumById(own[i])+"/Pos/fondo").GetComponent<UISprite>().color = Color.black;
				}
			}
		}
		
		// The central tile comes from the Ficha resource rather than a pool. It is moved to layer
		// 0, stripped of its drag and click components so it cannot be picked up, and turned 90
		// degrees.
		GameObject go = NGUITools.AddChild(tablero.gameObject, miPrefab);
		SetLayerRecursively(go, 0);
		go.name = "Ficha central";
		Destroy(go.GetComponent<UIDragObject>());
		Destroy(go.GetComponent<OnTileClick>());
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		go.transform.localPosition = new Vector3(-10f, 235f, -1f);
		go.GetComponent<FichaSprite>().SetNumFicha(center);
		go.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(90f);
		
		col = 0;
		
		// Left edge of the hand in UI units, where the screen height maps to 2048. For 1024x768:
		// -512 + 32*(5 - 2.25*768/1024) = -512 + 106 = -406 pixels, times 2048/768 gives about
		// -1082.7.
		float initX = ((-Screen.width/2f+32f*(-(2.25f*Screen.height)/Screen.width+5)) * (2048f/Screen.height));
		for (int i=0; i<platil.Length; i++) {
			// Each hand slot is a pooled pos object whose first child is the tile. Click and drag
			// components are added only when missing, so respawned slots are not given duplicates.
			Transform fichaPrefab = PoolManager.Pools["FichasMano"].prefabs["pos"];
			GameObject pos = PoolManager.Pools["FichasMano"].Spawn(fichaPrefab).gameObject;
			pos.name = "pos"+col; pos.tag = "despawnable"; 
			pos.transform.parent = panelFichas;
			pos.transform.localScale = Vector3.one;
			pos.transform.localPosition = new Vector3(initX + col*161f, -675, 0f);
			GameObject gof = pos.transform.GetChild(0).gameObject;
			gof.name = "Ficha_"+(col);

			if(gof.GetComponent<OnTileClick>()==null){ gof.AddComponent<OnTileClick>(); }
			if(gof.GetComponent<UIDragObject>()==null){
				gof.AddComponent<UIDragObject>();
				gof.GetComponent<UIDragObject>().dragEffect = UIDragObject.DragEffect.None;
				gof.GetComponent<UIDragObject>().target = gof.transform;
			}
			
			gof.GetComponent<FichaSprite>().SetNumFicha(platil[i]);
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(0f);

			col++;
		}
		
		// Screen.width*(2048/Screen.height) is the visible width in the same units. At 1024x768 it
		// is about 2730.7, so 16 slots (2576) hide the slider and reset the panel, while 17 (2737)
		// show it.
		if(col*161f < Screen.width*(2048f/Screen.height)){
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(false);
			panelFichas.localPosition = Vector3.zero;
		} else {
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(true);			
		}
		
		// Tiles are replayed in order and each AddTileToLine is awaited, because every placement
		// reads the lastNum and count left by the previous tile on the same row. fichas[i] belongs
		// to the row named Fila(i+1).
		for (int i=0; i<fichas.Count; i++) {
			int[] fic = (int[]) fichas[i];
			for (int j=0; j<fic.Length; j++) {
				GameObject tmp = GameObject.Find(Constants.TABLERO+"/ContainerFilas/Fila"+(i+1));
				yield return StartCoroutine(AddTileToLine(fic[j], tmp.GetComponent<Fila>(), "Tablero", true, true));
				// AddLinesToDouble tags its new rows locura; the tag is cleared after every
				// replayed tile.
				foreach (GameObject ob in GameObject.FindGameObjectsWithTag("locura")) {
					ob.tag = "Untagged";
				}
			}
		}
		
		RedrawDisponibility();
		
		// Turning the board off and on again makes Unity run OnDisable and OnEnable on it and its
		// children after the replay.
		tablero.gameObject.SetActive(false);
		tablero.gameObject.SetActive(true);

		// Yielding a plain value waits one frame before isLoaded turns true.
		yield return true;

		isLoaded = true;
	}
	
	public void SetLayerRecursively(GameObject go, int layerNumber)
	{
		// Passing true includes inactive children.
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) {
			trans.gameObject.layer = layerNumber;
		}
	}
	
	/// <summary>
	/// Places tile ficha at the outer end of row lin. A negative ficha marks a turned tile: its
	/// absolute value is drawn and it gets an extra 180 degree spin at the end. pool selects pool
	/// FichasX with prefab FichaX, and only Tablero writes ultficha, lastNum and mandatory. isload
	/// and isOwnTurn only decide whether a double starts a branch coroutine.
	/// </summary>
	public IEnumerator AddTileToLine(int ficha, Fila lin, string pool, bool isload, bool isOwnTurn)
	{
		Game game = GameObject.Find("Main").GetComponent<Game>();

		bool isturned = false;
		
		int tficha = ficha;
		
		if(ficha<0){ tficha = -ficha; isturned = true; }

		if(pool.Equals("Tablero")){
			if(ficha<0){
				// ultficha stores the unsigned number so that FindLastTile can match it against
				// GetNumFicha on the row's children.
				lin.ultficha = -ficha;
			}else{
				lin.ultficha = ficha;
			}
		}
		
		Transform fichaPrefab = PoolManager.Pools["Fichas"+pool].prefabs["Ficha"+pool];
		GameObject gof = PoolManager.Pools["Fichas"+pool].Spawn(fichaPrefab).gameObject;
		// The parent is found by lin.id, so the row object must be named Fila plus its id.
		gof.transform.parent = GameObject.Find(Constants.TABLERO+"/ContainerFilas/Fila"+lin.id).transform;
		
		if(pool.Equals("Tablero")){
			gof.tag = "despawnableTablero";
		}

		gof.GetComponent<FichaSprite>().SetNumFicha(tficha);
		gof.GetComponent<UIAnchor>().widgetContainer = tablero.FindChild("S").FindChild("Star").GetComponent<UIWidget>();
		float offset = 0.26f;
		// Each tile sits 0.26 farther from the Star widget than the previous one, along the row's
		// angle. For angle 90 and tileCount 2: (-0.63 - 0.52) * sin 90 = -1.15 on x, and -1.15 *
		// cos 90 = 0 on y.
		gof.GetComponent<UIAnchor>().relativeOffset = new Vector2((-0.63f-offset*lin.tileCount)*Mathf.Sin((lin.angle*Mathf.PI)/180), (-0.63f-offset*lin.tileCount)*Mathf.Cos((lin.angle*Mathf.PI)/180));
		gof.transform.localScale = new Vector3(0.6f, 0.6f, 1f);


		// On a row whose lastNum is -1, the lower half is recorded if the tile is turned and the
		// upper half otherwise, provided the upper half is not -1.
		if(lin.lastNum==-1 && gof.GetComponent<FichaSprite>().GetNumFichaArriba()!=-1){
			if(isturned){ numForStunts.Add(gof.GetComponent<FichaSprite>().GetNumFichaAbajo()); }
			else { numForStunts.Add(gof.GetComponent<FichaSprite>().GetNumFichaArriba()); }
		}

		// The cases are checked in order: BlockBusterNumber, doubleStuntNumber, a double with
		// equal halves, a tile whose lower half matches lastNum, and otherwise the default
		// orientation.
		if(tficha == Constants.BlockBusterNumber) {
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-lin.angle+90f);
			if(pool.Equals("Tablero")){
				lin.mandatory = true;
			}
		}else if(tficha == Constants.doubleStuntNumber) {
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-lin.angle);
			// The row's current lastNum is pushed to numForStunts and lastNum becomes -1, so the
			// next tile on this row takes the -1 branch above. The tile also gets a 300x150
			// BoxCollider.
			if(pool.Equals("Tablero")){
				numForStunts.Add(lin.lastNum);
				lin.lastNum = -1;
				lin.mandatory = true;
				gof.AddComponent<BoxCollider>();
				gof.GetComponent<BoxCollider>().size = new Vector3(300,150,1);
			}
		}else if(gof.GetComponent<FichaSprite>().GetNumFichaAbajo() == gof.GetComponent<FichaSprite>().GetNumFichaArriba()) {
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-lin.angle+90f);
			if(pool.Equals("Tablero")){
				lin.lastNum = gof.GetComponent<FichaSprite>().GetNumFichaAbajo();
				lin.mandatory = true;
				gof.transform.FindChild("Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = GetPlayerColor(lin.owner);
				if(isload==false && isOwnTurn==true){ yield return StartCoroutine("AddLinesToDouble", lin); }
				else if(isload==false && isOwnTurn==false){ yield return StartCoroutine("AddLinesToDoubleOnGame", lin); }
			}
		} else if(lin.lastNum==gof.GetComponent<FichaSprite>().GetNumFichaAbajo()){
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-lin.angle+180f);
			if(pool.Equals("Tablero")){
				lin.lastNum = gof.GetComponent<FichaSprite>().GetNumFichaArriba();
				gof.transform.FindChild("Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = GetPlayerColor(lin.owner);
				if(!game.isBlockBusterOpen()){
					lin.mandatory = false;
				}
			}
		} else {
			gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(-lin.angle);
			if(pool.Equals("Tablero")){
				lin.lastNum = gof.GetComponent<FichaSprite>().GetNumFichaAbajo();
				gof.transform.FindChild("Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = GetPlayerColor(lin.owner);
				if(!game.isBlockBusterOpen()){
					lin.mandatory = false;
				}
			}
		}
		
		// For a turned tile, the upper half replaces whatever lastNum the branches above set, and
		// the tile gets an extra 180 degree spin; this applies to doubles and special tiles too.
		if(isturned && pool.Equals("Tablero")){
			lin.lastNum = gof.GetComponent<FichaSprite>().GetNumFichaArriba();
			gof.GetComponent<FichaSprite>().RotaFichaEnGrados(180f);
		}
		
		// AddCont is called for every pool, not only Tablero.
		lin.AddCont();
		
		yield return true;
	}
	
	/// <summary>
	/// Adds one tile to the end of the hand using the same slot layout as LoadGame. When the hand
	/// overflows it scrolls the panel to show the new slot, and it plays a pulse before the tile
	/// can be touched.
	/// </summary>
	public void AddTileToPlayerHand(int fich)
	{
		
		float initX = ((-Screen.width/2f+32f*(-(2.25f*Screen.height)/Screen.width+5)) * (2048f/Screen.height));
		
		Transform fichaPrefab = PoolManager.Pools["FichasMano"].prefabs["pos"];
		
		GameObject pos = PoolManager.Pools["FichasMano"].Spawn(fichaPrefab).gameObject;
		pos.name = "pos"+col; pos.tag = "despawnable"; 
		pos.transform.parent = panelFichas;
		pos.transform.localScale = Vector3.one;
		pos.transform.localPosition = new Vector3(initX + col*161f, -675, 0f);
		GameObject gof = pos.transform.GetChild(0).gameObject;
		gof.name = "Ficha_"+(col);
		
		if(gof.GetComponent<OnTileClick>()==null){ gof.AddComponent<OnTileClick>(); }
		if(gof.GetComponent<UIDragObject>()==null){
			gof.AddComponent<UIDragObject>();
			gof.GetComponent<UIDragObject>().dragEffect = UIDragObject.DragEffect.None;
			gof.GetComponent<UIDragObject>().target = gof.transform;
		}
		
		gof.GetComponent<FichaSprite>().SetNumFicha(fich);
		gof.GetComponent<FichaSprite>().ColocaFichaConRotacionEnGrados(0f);
		
		col++;
		
		if(col*161f < Screen.width*(2048f/Screen.height)){
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(false);
			panelFichas.localPosition = Vector3.zero;
		} else {
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(true);		
			// Panel x that brings the last slot, plus a 50 unit margin, to the right edge. At
			// 1024x768 with col 17: 2730.7 - (2737 + 50) is about -56.3.
			float xdes = (Screen.width*(2048f/Screen.height)) - ((col*161f)+50);
			iTween.MoveTo(panelFichas.gameObject, iTween.Hash("x",xdes, "time",1f, "islocal",true));
		}
		
		// Widgets must be non-static while iTween moves the panel and scales the tile; ResetPanel
		// makes the panel static again.
		panelFichas.GetComponent<UIPanel>().widgetsAreStatic = false;
		
		(gof.GetComponent<BoxCollider>()).enabled = false;
		// The first tween pulses between the current scale and 1.2 every 0.5 s. The second starts
		// after 2 s and scales back to 1 over 1 s.
		iTween.ScaleTo(gof, iTween.Hash("x",1.2, "y",1.2, "time",0.5f, "looptype",iTween.LoopType.pingPong));
		iTween.ScaleTo(gof, iTween.Hash("x",1, "y",1, "time",1f, "looptype",iTween.LoopType.none, "delay",2f, "oncomplete","ResetPanel", "oncompletetarget",gameObject, "oncompleteparams",gof));
	}
	
	/// <summary>
	/// Public because iTween reaches it by name through oncomplete. It re-enables the collider that
	/// AddTileToPlayerHand disabled.
	/// </summary>
	public void ResetPanel(GameObject gof)
	{
		panelFichas.GetComponent<UIPanel>().widgetsAreStatic = true;
		(gof.GetComponent<BoxCollider>()).enabled = true;
	}
	
	/// <summary>
	/// After half a second, adds two branch rows beside row lin: one toward the nearest row with a
	/// smaller angle and one toward the nearest with a larger angle. Both inherit owner, open flag
	/// and lastNum, start at lin.tileCount+1 and are tagged locura. Names continue from the
	/// container's child count, so n rows yield Fila(n+1) and Fila(n+2).
	/// </summary>
	IEnumerator AddLinesToDouble(Fila lin)
	{
		float angResp = 0f;
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject padre = GameObject.Find(Constants.TABLERO+"/ContainerFilas");
		int filCount = padre.transform.childCount;
		Fila fila = NGUITools.AddChild<Fila>(padre);
		fila.name = "Fila"+(filCount+1);
		fila.transform.localScale = new Vector3(1f,1f,1f);
		fila.tag = "locura";
		float ang = lin.angle;
		// Angle 0 is treated as 360 so that the search below wraps to the highest angle on the
		// board.
		if(ang==0){ ang = 360; }
		float angPrevio = GetPreviousAngle(ang, lin.tileCount+1);
		
		// angPrevio is already the midpoint to the neighbour. If half the remaining gap is under
		// 15 degrees that midpoint is used; otherwise the row goes a quarter of the way from ang
		// to it. Example: neighbour 30 gives angPrevio 60 and half gap 15, so ((90+60)/2 + 90)/2 =
		// 82.5; neighbour 50 gives angPrevio 70 and half gap 10, so 70.
		if((ang-angPrevio)/2 < 15f){
			angResp = angPrevio;
		} else {
			angResp = ((((ang+angPrevio)/2)+ang)/2);
		}
		
		// Arguments follow the order used in LoadGame; the last one here is lin.ultficha.
		fila.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount+1, angResp,false, lin.ultficha);
		filCount++;
		Fila fila2 = NGUITools.AddChild<Fila>(padre);
		fila2.name = "Fila"+(filCount+1); 
		fila2.transform.localScale = new Vector3(1f,1f,1f);
		fila2.tag = "locura";
		// Set back to 0 so that GetNextAngle searches upward from the start.
		if(ang==360){ ang = 0; }
		float angNext = GetNextAngle(ang, lin.tileCount+1);
		// Mirrors the previous step: ang 90 with the next row at 150 gives angNext 120 and half
		// gap 15, so angResp = ((90+120)/2 + 90)/2 = 97.5.
		if((angNext-ang)/2 < 15f){
			angResp = angNext;
		} else {
			angResp = ((((ang+angNext)/2)+ang)/2);
		}
		fila2.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount+1, angResp,false, lin.ultficha);
		lin.mandatory = true;
	}
	
	/// <summary>
	/// Builds the same branch rows as AddLinesToDouble, but they are not tagged locura, and the
	/// last InitializeFila argument is lin.tileCount instead of lin.ultficha.
	/// </summary>
	public IEnumerator AddLinesToDoubleOnGame(Fila lin)
	{
		float angResp = 0f;
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject padre = GameObject.Find(Constants.TABLERO+"/ContainerFilas");
		int filCount = padre.transform.childCount;
		Fila fila = NGUITools.AddChild<Fila>(padre);
		fila.name = "Fila"+(filCount+1);
		fila.transform.localScale = new Vector3(1f,1f,1f);
		float ang = lin.angle;
		if(ang==0){ ang = 360; }
		float angPrevio = GetPreviousAngle(ang, lin.tileCount+1);
		
		if((ang-angPrevio)/2 < 15f){
			angResp = angPrevio;
		} else {
			angResp = ((((ang+angPrevio)/2)+ang)/2);
		}
		
		fila.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount+1, angResp,false, lin.tileCount);
		filCount++;
		Fila fila2 = NGUITools.AddChild<Fila>(padre);
		fila2.name = "Fila"+(filCount+1); 
		fila2.transform.localScale = new Vector3(1f,1f,1f);
		if(ang==360){ ang = 0; }
		float angNext = GetNextAngle(ang, lin.tileCount+1);
		if((angNext-ang)/2 < 15f){
			angResp = angNext;
		} else {
			angResp = ((((ang+angNext)/2)+ang)/2);
		}
		fila2.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount+1, angResp,false, lin.tileCount);
		lin.mandatory = true;
	}
	
	/// <summary>
	/// Same as AddLinesToDoubleOnGame, except both new rows get lin.tileCount rather than
	/// lin.tileCount+1 as their count argument.
	/// </summary>
	public IEnumerator AddLinesToDoubleOnGameOwn(Fila lin)
	{
		float angResp = 0f;
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject padre = GameObject.Find(Constants.TABLERO+"/ContainerFilas");
		int filCount = padre.transform.childCount;
		Fila fila = NGUITools.AddChild<Fila>(padre);
		fila.name = "Fila"+(filCount+1);
		fila.transform.localScale = new Vector3(1f,1f,1f);
		float ang = lin.angle;
		if(ang==0){ ang = 360; }
		float angPrevio = GetPreviousAngle(ang, lin.tileCount+1);
		
		if((ang-angPrevio)/2 < 15f){
			angResp = angPrevio;
		} else {
			angResp = ((((ang+angPrevio)/2)+ang)/2);
		}
		
		fila.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount, angResp,false, lin.tileCount);
		filCount++;
		Fila fila2 = NGUITools.AddChild<Fila>(padre);
		fila2.name = "Fila"+(filCount+1); 
		fila2.transform.localScale = new Vector3(1f,1f,1f);
		if(ang==360){ ang = 0; }
		float angNext = GetNextAngle(ang, lin.tileCount+1);
		if((angNext-ang)/2 < 15f){
			angResp = angNext;
		} else {
			angResp = ((((ang+angNext)/2)+ang)/2);
		}
		fila2.InitializeFila(filCount+1, lin.owner, lin.open, lin.lastNum, lin.tileCount, angResp,false, lin.tileCount);
		lin.mandatory = true;
	}

	/// <summary>
	/// Returns the midpoint between ang and the largest row angle below it; when ang is 360, the
	/// largest angle overall. With no such row the bound is 0. Example: ang 360 with rows at 60 and
	/// 300 gives 360 - (360-300)/2 = 330.
	/// </summary>
	private float GetPreviousAngle(float ang, int numFich)
	{
		float angFinal = 0f;
		Transform TFilas = GameObject.Find(Constants.TABLERO+"/ContainerFilas").transform;
		
		if(ang == 360){
			for(int i=0;i<TFilas.childCount;i++){
				if(TFilas.GetChild(i).GetComponent<Fila>().angle > angFinal){
					angFinal = TFilas.GetChild(i).GetComponent<Fila>().angle;
				}
			}
		} else {
			for(int i=0;i<TFilas.childCount;i++){
				if(TFilas.GetChild(i).GetComponent<Fila>().angle < ang && TFilas.GetChild(i).GetComponent<Fila>().angle>angFinal){
					angFinal = TFilas.GetChild(i).GetComponent<Fila>().angle;
				}
			}
		}
		angFinal = ang - ((ang-angFinal)/2);
		return angFinal;
	}
	
	/// <summary>
	/// Returns the midpoint between ang and the smallest row angle above it, or 360 if there is
	/// none; for ang 0 it takes the smallest positive angle. Example: ang 90 with rows at 150 and
	/// 200 gives 90 - (90-150)/2 = 120.
	/// </summary>
	private float GetNextAngle(float ang, int numFich)
	{
		float angFinal = 360f;
		Transform TFilas = GameObject.Find(Constants.TABLERO+"/ContainerFilas").transform;
		
		if(ang == 0){
			for(int i=0;i<TFilas.childCount;i++){
				if(TFilas.GetChild(i).GetComponent<Fila>().angle < angFinal && TFilas.GetChild(i).GetComponent<Fila>().angle > 0f){
					angFinal = TFilas.GetChild(i).GetComponent<Fila>().angle;
				}
			}
		} else {
			for(int i=0;i<TFilas.childCount;i++){
				if(TFilas.GetChild(i).GetComponent<Fila>().angle > ang && TFilas.GetChild(i).GetComponent<Fila>().angle < angFinal){
					angFinal = TFilas.GetChild(i).GetComponent<Fila>().angle;
				}
			}
		}
		angFinal = ang - ((ang-angFinal)/2);
		return angFinal;
	}
	
	/// <summary>
	/// Index of the first entry equal to own. Returns 0 when there is none, the same value as a
	/// match at index 0.
	/// </summary>
	int GetUsersFistLine(int[] ownArray, int own){
		int response = 0;

		for(int i=0; i<ownArray.Length; i++){
			if(ownArray[i] == own){ return i; }
		}
		return response;
	}
	
	/// <summary>
	/// Maps the player number from getPlayerNumById: 1 green, 2 blue, 3 yellow, 4 red, 5 cyan,
	/// anything else white. AddTileToLine uses it to tint a placed tile's squares with the row
	/// owner's colour.
	/// </summary>
	Color GetPlayerColor(int id){
		if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 1){
			return Color.green;
		} else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 2){
			return Color.blue;
		} else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 3){
			return Color.yellow;
		} else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 4){
			return Color.red;
		} else if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(id) == 5){
			return Color.cyan;
		}
		return Color.white;
	}
	
	/// <summary>
	/// Shrinks col by one and re-runs the overflow check, resetting the panel to zero when the hand
	/// fits. Slots already placed keep their positions.
	/// </summary>
	public void RemoveCollum(){
		col--;
		if(col*161f < Screen.width*(2048f/Screen.height)){
			panelFichas.localPosition = Vector3.zero;
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(false);
		} else {
			GameObject.Find("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll").transform.FindChild("Slider").gameObject.SetActive(true);			
		}
	}
	
	/// <summary>
	/// Rebuilds row-end markers: empty rows get a new Extra marker, and rows with tiles show the
	/// marker on their last tile. While any row is mandatory, mandatory rows owned by nobody or the
	/// local player show ICO_FilaContinuar, other players' mandatory rows ICO_FilaObligatoria, and
	/// the rest ICO_FilaProhibida. Otherwise open, unowned or own rows show ICO_FilaAbierta and the
	/// rest ICO_FilaProhibida.
	/// </summary>
	public void RedrawDisponibility(){		
		// Destroy is deferred to the end of the frame, so childCount does not shrink while this
		// loop runs.
		for (int i=0; i < GameObject.Find("ContainerExtra").transform.childCount; i++) {
			Destroy(GameObject.Find("ContainerExtra").transform.GetChild(i).gameObject);
		}
		
		for (int i=0; i < filasContainer.childCount; i++) {
			if(filasContainer.GetChild(i).childCount > 0) {
				// The last tile is the child whose number equals the row's ultficha; if none
				// matches, the row gets no marker.
				Transform tmpFicha = FindLastTile(filasContainer.GetChild(i));
				if(tmpFicha != null) {
					// The marker is turned to the row angle and left as the only active one after
					// DeactivateOthers. Its OnTurnClick and BoxCollider are then removed, leaving
					// it without a click handler.
					tmpFicha.GetComponent<FichaSprite>().TurnExtra(filasContainer.GetChild(i).GetComponent<Fila>().angle);
					DeactivateOthers(filasContainer.GetChild(i));
					tmpFicha.FindChild("Extra/turn").gameObject.SetActive(true);
					if(tmpFicha.FindChild("Extra/turn").GetComponent<OnTurnClick>() != null) {
						Destroy(tmpFicha.FindChild("Extra/turn").GetComponent<OnTurnClick>());						
					}
					if(tmpFicha.FindChild("Extra/turn").GetComponent<BoxCollider>() != null) {
						Destroy(tmpFicha.FindChild("Extra/turn").GetComponent<BoxCollider>());
					}
					if(HayFilaObligatoria()) {
						if(filasContainer.GetChild(i).GetComponent<Fila>().mandatory){
							if(filasContainer.GetChild(i).GetComponent<Fila>().owner == 0 || filasContainer.GetChild(i).GetComponent<Fila>().owner == PlayerPrefs.GetInt("playId")){
								tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaContinuar";
								tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
							} else {
								if(filasContainer.GetChild(i).GetComponent<Fila>().mandatory) {
									tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaObligatoria";
									tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
								} else {
									tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
									tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
								}
							}
						}else {
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
						}
					} else {
						if(filasContainer.GetChild(i).GetComponent<Fila>().open || filasContainer.GetChild(i).GetComponent<Fila>().owner == 0 || filasContainer.GetChild(i).GetComponent<Fila>().owner == PlayerPrefs.GetInt("playId")){
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaAbierta";
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
						} else {
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
							tmpFicha.FindChild("Extra/turn").GetComponent<UISprite>().MakePixelPerfect();
						}
					}
				}
			} else {
				GameObject extra = NGUITools.AddChild(GameObject.Find("ContainerExtra"), (GameObject)Resources.Load("Extra"));
				extra.GetComponent<UIAnchor>().widgetContainer = tablero.FindChild("S").FindChild("Star").GetComponent<UIWidget>();
				float offset = 0.26f;
				Fila fil = filasContainer.GetChild(i).GetComponent<Fila>();
				// Uses the same offset formula as AddTileToLine with the row's tileCount, so the
				// marker sits where the next tile would go, rotated 180 minus the row angle.
				extra.transform.rotation = Quaternion.Euler(new Vector3(0,0,180-fil.angle));
				extra.GetComponent<UIAnchor>().relativeOffset = new Vector2((-0.63f-offset*fil.tileCount)*Mathf.Sin((fil.angle*Mathf.PI)/180), (-0.63f-offset*fil.tileCount)*Mathf.Cos((fil.angle*Mathf.PI)/180));
				extra.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
				if(HayFilaObligatoria()) {
					if(filasContainer.GetChild(i).GetComponent<Fila>().mandatory){
						if(filasContainer.GetChild(i).GetComponent<Fila>().owner == 0 || filasContainer.GetChild(i).GetComponent<Fila>().owner == PlayerPrefs.GetInt("playId")){
							extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaContinuar";
							extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
						} else {
							if(filasContainer.GetChild(i).GetComponent<Fila>().mandatory) {
								extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaObligatoria";
								extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
							} else {
								extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
								extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
							}
						}
					} else {
						extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
						extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
					}
				} else {
					if(filasContainer.GetChild(i).GetComponent<Fila>().open || filasContainer.GetChild(i).GetComponent<Fila>().owner == 0 || filasContainer.GetChild(i).GetComponent<Fila>().owner == PlayerPrefs.GetInt("playId")){
						extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaAbierta";
						extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
					} else {
						extra.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "ICO_FilaProhibida";
						extra.transform.FindChild("sprite").GetComponent<UISprite>().MakePixelPerfect();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// RedrawDisponibility calls this once per row, so every row is scanned again each time.
	/// </summary>
	private bool HayFilaObligatoria(){
		for (int i=0; i < filasContainer.childCount; i++) {
			if(filasContainer.GetChild(i).GetComponent<Fila>().mandatory == true){ return true; }
		}
		return false;
	}
	
	private void DeactivateOthers(Transform fil)
	{
		// Every tile in the row must have an Extra/turn child, including the last one, which the
		// caller re-activates right after.
		for (int i=0; i < fil.childCount; i++) {
			fil.GetChild(i).FindChild("Extra/turn").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the first child whose tile number equals the row's ultficha, or null; every child
	/// must carry a FichaSprite.
	/// </summary>
	private Transform FindLastTile(Transform fil)
	{
		for (int i=0; i < fil.childCount; i++) {
			if(fil.GetChild(i).GetComponent<FichaSprite>().GetNumFicha() == fil.GetComponent<Fila>().ultficha){
				return fil.GetChild(i);
			}
		}
		
		return null;
	}
}
