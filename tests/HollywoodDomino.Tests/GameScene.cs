// The `game` scene's objects, pools and prefabs; the UI roots scaled as NGUI's UIRoot does (2 units over 2048 pixels).
using System.Linq;
using Sfs2X.Entities.Data;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// The game is 12, the local player 7 and the next seat 8; the tests share these ids.
	/// </summary>
	public const int GameId = 12, Me = 7, Other = 8;
	public const string Notices = "UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion";
	public const string Buttons = "UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton";
	public const string Filas = "UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas";
	/// <summary>
	/// Open takes one name per seat, so more than five players would run past this array.
	/// </summary>
	static readonly string[] Names = { "Ana", "Bartholomew Long", "Carla", "Dani", "Eva" };

	// "Player" holding the game (players 7, 8... named as Names), then the level loaded and started
	public static SmartFoxConnection Open(int turn, int players = 2, int gameId = GameId)
	{
		// Prefabs returns early once its set exists, so calling it here and again in Build makes
		// it only once.
		Prefabs();
		SmartFoxConnection connection = Scene.Connect();
		// The saved id and name make the local player seat 1, with id 7 and the first name.
		PlayerPrefs.SetInt("playId", Me);
		PlayerPrefs.SetString("playName", Names[0]);
		Game game = GameObject.Find("Player").GetComponent<Game>();
		game.SetId(gameId);
		// Seat i + 1 gets id 7 + i, so with two players seats 1 and 2 are 7 and 8.
		for (int i = 0; i < players; i++)
			game.setPlayer(i + 1, Names[i], Me + i);
		game.SetTurn(turn);
		game.SetRound(1);
		game.SetMaxRound(3);
		Scene.Load("game", Build);
		Host.RunFrame();
		// Two frames run after the load, before the caller acts.
		Host.RunFrame();
		return connection;
	}

	public static void Build()
	{
		Prefabs();
		// The object Main carries Game, TilesDrawer and Main together; HistoryTests and
		// PushLoadOld look them up there.
		foreach (System.Type t in new[] { typeof(Game), typeof(TilesDrawer), typeof(Main) })
			Scene.Path("Main").AddComponent(t);
		Scene.Path("GameObject");
		Scene.Add<Camera>("UI Board/Camera");
		Scene.Add<UIPanel>("UI Board/Camera/Anchor");
		GameObject board = Scene.Path("UI Board/Camera/Anchor/ContenedorTablero/Tablero");
		Scene.Child(board, "ContainerFilas");
		Scene.Child(board, "ContainerExtra");
		Add<UIWidget>(board, "S/Star").transform.localScale = new Vector3(1024f, 1024f, 1f);
		for (int i = 1; i <= 5; i++)
			Add<UISprite>(board, "ContainerMarcador/Cont" + i + "/Pos/fondo", "ContainerMarcador/Cont" + i + "/Icon/icon");
		Scene.Add<UIPanel>("UI Board/Camera/Anchor/PanelNotifications");
		Scene.Path(Notices);
		Scene.Path("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro");
		Scene.Add<UIPanel>("UI Fichas/Camera/Anchor/Panel/Tiles");
		Scene.Path("UI Fichas/Camera/Anchor/Panel/Posicionador_scroll/Slider");
		Scene.Add<UIPanel>("UI GameMenu/Camera/Anchor");
		GameObject info = Scene.Add<ShowGameInfo>("UI GameMenu/Camera/Anchor/PrefabMenuInformacion").gameObject;
		// Five info slots, one for each possible seat, each with a tile and its labels, all
		// inactive.
		for (int i = 0; i < 5; i++)
		{
			GameObject p = Scene.Child(info, "Info" + i);
			Tile(Scene.Child(p, "Ficha/Ficha"));
			Add<UILabel>(p, "NumTiles/Label", "Background/Icon/Label", "Background/Nombre");
			Add<UISprite>(p, "Background/Circulo", "Background/Icon/Icono");
			Scene.Child(p, "Background/Turno");
			p.SetActive(false);
		}
		Add<UISprite>(info, "Activador/Ojo").AddComponent<OnEyeClick>();
		GameObject buttons = Scene.Add<ButtonManager>(Buttons).gameObject;
		// Pass, play and wait start hidden; only draw starts shown.
		Button<OnSkipClick>(buttons, "ButtonPass").SetActive(false);
		Button<OnPlayClick>(buttons, "ButtonPlay").SetActive(false);
		Button<OnDrawClick>(buttons, "ButtonDraw");
		Scene.Child(buttons, "ButtonEspera").SetActive(false);
		string tabs = "UI GameMenu/Camera/Anchor/Pestagnas/";
		Button<OnLastTakeClick>(Scene.Path(tabs + "Pestagna_inferior/2ndButton"), "ButtonUltima").AddComponent<UIButton>();
		Scene.Add<UILabel>(tabs + "Pestagna_superior/ButtonChat/Notifications").text = "0";
		GameObject display = Scene.Path(tabs + "Display");
		Add<OnHistorialClick>(display, "Small/flecha");
		Add<UILabel>(display, "Small/Label");
		Scene.Child(display, "Small/rueda");
		GameObject large = Scene.Child(display, "Large");
		large.SetActive(false);
		// CameraMove gets the large history, which BoardViewTests opens to check that board
		// gestures stop while it shows.
		board.AddComponent<CameraMove>().large = large;

		// Three pools follow: the hand slot "pos" holding a clickable tile, the laid board tile,
		// and the transparent tile at alpha 0.3.
		GameObject pos = new GameObject("pos");
		Tile(Scene.Child(pos, "Ficha"), true);
		Pool("FichasMano", pos);
		GameObject laid = Tile(new GameObject("FichaTablero"));
		laid.AddComponent<UIAnchor>();
		laid.AddComponent<PanelAlphaSimulator>();
		Pool("FichasTablero", laid);
		GameObject transp = Tile(new GameObject("FichaTransp"), true);
		transp.AddComponent<UIAnchor>();
		transp.AddComponent<PanelAlphaSimulator>().alpha = 0.3f;
		transp.tag = "MainCamera";
		Pool("FichasTransp", transp);
		// last: Scene.Child keeps the world scale (set the localScale of what is added later below these)
		foreach (string ui in new[] { "UI Board", "UI Fichas", "UI GameMenu" })
			Scene.Path(ui).transform.localScale = Vector3.one / 1024f;
	}

	public static void Prefabs()
	{
		// Ficha is made first, so once it loads, the call returns without adding anything.
		if (Resources.Load("Ficha") != null) return;
		GameObject ficha = Tile(Scene.Prefab("Ficha"), true);
		ficha.AddComponent<UIDragObject>();
		ficha.AddComponent<OnTileClick>();
		GameObject extra = Scene.Prefab("Extra");
		extra.AddComponent<UIAnchor>();
		Add<UISprite>(extra, "sprite");
		Scene.PopUpPrefab();
		GameObject intro = Scene.Prefab("IntroTurno", "Letrero/Label", "Info/Background/Icon/Label", "Info/NumTiles/Label", "EstrellaD", "EstrellaI");
		intro.AddComponent<TurnIntroManager>();
		intro.AddComponent<AudioSource>();
		Add<UISprite>(intro, "Info/Background/Icon/Icono");
		Tile(Scene.Child(intro, "Info/Ficha/Ficha"));
		GameObject prev = Scene.Prefab("PrevRound", "Fondo/Base/Label");
		prev.AddComponent<OnPrevRoundInfoLoad>().enabled = false;
		Add<OnRoundInfoClose>(prev, "Fondo/Base");
	}

	// a domino tile with the parts FichaSprite finds
	public static GameObject Tile(GameObject t, bool collider = false)
	{
		// Only tiles meant to take clicks get the 121 by 240 collider.
		if (collider) t.AddComponent<BoxCollider>().size = new Vector3(121f, 240f, 1f);
		Add<UISprite>(t, "Pieza/Capa_00/fondo", "Pieza/Capa_00/Cuadritos/Sprite (cuadritos)", "Pieza/Especiales/Ticket",
			"Pieza/Especiales/DoubleStunt", "Pieza/Especiales/BlockBuster", "Extra/turn");
		Scene.Child(t, "Pieza/Abajo/color");
		Scene.Child(t, "Pieza/Arriba/color");
		Add<UILabel>(t, "Labels/abajo/numero", "Labels/arriba/numero");
		t.AddComponent<FichaSprite>();
		return t;
	}

	static GameObject Add<T>(GameObject parent, params string[] paths) where T : Component
	{
		// Each path gets its own T; the object at the last path is returned, or null when no path
		// is given.
		GameObject last = null;
		foreach (string p in paths) last = Scene.On<T>(parent, p).gameObject;
		return last;
	}

	static GameObject Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject b = Add<T>(parent, name);
		Add<UILabel>(b, "Label");
		return b;
	}

	static void Pool(string name, GameObject prefab)
	{
		// The prefab's name is both its registration and its key in the pool.
		Host.RegisterPrefab(prefab.name, prefab);
		SpawnPool pool = Scene.Add<SpawnPool>("Pool " + name);
		pool.poolName = name;
		pool.prefabs.Add(prefab.name, prefab.transform);
	}

	// the number of the tile a|b, a <= b (1 = 0|0, 9 = 0|8, 10 = 1|1 ... 45 = 8|8)
	public static int T(int a, int b)
	{
		// Counts the tiles of each lower first number, 9 - k for k, then the offset in row a: 1|8
		// gives 9 + 8 - 1 + 1 = 17, and 8|8 gives 44 + 1 = 45.
		return Enumerable.Range(0, a).Sum(k => 9 - k) + b - a + 1;
	}

	// the answer `loadold`: the centre tile, your hand, per line its angle, owner, last number, open flag and tiles
	public static SFSObject LoadOld(int center, int[] hand, float[] angles, int[] owners, int[] lasts, bool[] open, params int[][] tiles)
	{
		// The panels part comes first, under "turn" with the Player's turn, the hand's size as the
		// local count and one history entry.
		SFSObject o = Panels("turn", GameObject.Find("Player").GetComponent<Game>().GetTurn(), hand.Length, "Ana;1(17)");
		o.PutInt("fichaCentral", center);
		o.PutIntArray("plaTiles", hand);
		o.PutFloatArray("lineAng", angles);
		o.PutIntArray("lineOwners", owners);
		o.PutIntArray("lineLast", lasts);
		o.PutBoolArray("lineStat", open);
		// Every line gets a lineTiles entry, empty for lines past the given arrays, and lineCont
		// holds each of those lengths.
		for (int i = 0; i < angles.Length; i++)
			o.PutIntArray("lineTiles" + i, i < tiles.Length ? tiles[i] : new int[0]);
		o.PutIntArray("lineCont", angles.Select((a, i) => i < tiles.Length ? tiles[i].Length : 0).ToArray());
		o.PutInt("movNum", 3);
		return o;
	}

	// the panels (last tile 8|8; tiles left: yours, 5 for others; whose turn under turnKey; closed), the history
	public static SFSObject Panels(string turnKey, int turn, int myTiles, string history)
	{
		Game g = GameObject.Find("Player").GetComponent<Game>();
		// Indexes start at 0, so index 0 is seat 1, the local player, the only one given myTiles.
		int[] all = Enumerable.Range(0, g.GetNumOfPlayers()).ToArray();
		SFSObject o = new SFSObject();
		o.PutUtfStringArray("playerNames", all.Select(i => g.getPlayerName(i + 1)).ToArray());
		o.PutIntArray("lastTile", all.Select(i => 45).ToArray());
		o.PutIntArray("icon", all.Select(i => i + 1).ToArray());
		o.PutIntArray("tileCont", all.Select(i => i == 0 ? myTiles : 5).ToArray());
		// True only where the seat's id equals turn: with ids 7 and 8 and turn 7, [true, false].
		o.PutBoolArray(turnKey, all.Select(i => g.getPlayerId(i + 1) == turn).ToArray());
		o.PutBoolArray("open", new bool[all.Length]);
		o.PutUtfStringArray("messageDisplay", new[] { history });
		// When the flags go under another key, the turn id is added as an int as well.
		if (turnKey != "turn") o.PutInt("turn", turn);
		return o;
	}

	// pushes it and runs frames until the board is laid out
	public static void PushLoadOld(SFSObject answer)
	{
		Scene.Answer("loadold", answer);
		TilesDrawer drawer = GameObject.Find("Main").GetComponent<TilesDrawer>();
		// Waits at most 100 frames for the drawer, going on even if it never loads, then runs one
		// more frame.
		for (int i = 0; i < 100 && !drawer.isLoaded; i++)
			Host.RunFrame();
		Host.RunFrame();
	}
}
