// Jobs 9 to 12: the board (the game scene).
// Tiles (GameScene.T): 1 0|0, 2 0|1, 6 0|5, 9 0|8, 17 1|8, 24 2|8, 27 3|5, 28 3|6, 30 3|8, 37 5|6, 39 5|8, 45 8|8;
// 47 the Double Stunt, 48 the Block Buster.
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static GameScene;

public class BoardTests : HostTest
{
	// line 1 yours (angle 0) and 2 the other's (180, closed), both at 8; 3 (90) the other's, open, at 5
	static void Board(int turn, int[] hand, params int[][] tiles)
	{
		Open(turn);
		PushLoadOld(LoadOld(45, hand, new[] { 0f, 180f, 90f }, new[] { Me, Other, Other }, new[] { 8, 8, 5 }, new[] { false, false, true }, tiles));
	}

	static void Waiting() { Board(Other, new[] { 2 }); }
	static Game Main { get { return GameObject.Find("Main").GetComponent<Game>(); } }
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static int Hand(int i) { return GameObject.Find("Tiles/pos" + i).GetComponentInChildren<FichaSprite>().numFicha; }
	static Fila Line(int n) { return GameObject.Find(Filas + "/Fila" + n).GetComponent<Fila>(); }
	static bool Shown(string button) { return GameObject.Find(Buttons).transform.Find(button).gameObject.activeSelf; }
	static int Sent(string cmd, int tipo = -1) { return ServerStandIn.Requests.Count(r => r.Command == cmd && (tipo < 0 || r.Params.GetInt("tipo") == tipo)); }
	static string PopUp() { return Scene.PopUpText(Notices); }
	static string L(string key) { return Language.Get(key); }
	static ISFSObject Last(string cmd) { return ServerStandIn.Last(cmd); }
	static int[] Ints(string cmd, params string[] keys) { return keys.Select(Last(cmd).GetInt).ToArray(); }

	// an answer (5|8 played, your turn) with more values by key
	static SFSObject Reload(int type, params object[] pairs)
	{
		SFSObject o = Panels("turns", Me, 1, "Bartholomew Long;1(39)");
		return Scene.Put(o, new object[] { "type", type, "partida", GameId, "movNum", 4 }.Concat(pairs).ToArray());
	}

	static void Click(string path)
	{
		GameObject.Find(path.Contains("/") ? path : Buttons + "/" + path).SendMessage("OnClick");
		Host.RunFrame();
	}

	static GameObject Drag(int hand)
	{
		GameObject tile = GameObject.Find("Ficha_" + hand);
		tile.SendMessage("OnPress", true);
		Host.RunFrame();
		tile.SendMessage("OnDrag", new Vector2(700f, 400f));
		tile.SendMessage("OnDrag", new Vector2(0f, 1f));
		Host.RunFrame();
		return tile;
	}

	static void Drop(GameObject tile, Transform over)
	{
		Input.mousePosition = new Vector3(768f + over.position.x * 1024f, 1024f + over.position.y * 1024f, 0f);
		tile.SendMessage("OnPress", false);
		Host.RunFrame();
	}

	static Transform Mark(int line)
	{
		return Line(line).transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && t.tag == "MainCamera");
	}

	static void Play(int hand, int line)
	{
		Drop(Drag(hand), Mark(line));
		Click("ButtonPlay");
	}

	[Fact]
	public void LoadoldLaysOutTheBoard()
	{
		Board(Me, new[] { 17, 1 }, new int[0], new[] { 30, 27 });
		Assert.Equal(new[] { GameId, Me }, Ints("loadold", "partida", "player"));
		Fila f = Line(2);
		Assert.Equal(new object[] { Other, 180f, false, 5, 2 }, new object[] { f.owner, f.angle, f.open, f.lastNum, f.tileCount });
		Assert.Equal(new[] { 45, 1 }, new[] { GameObject.Find("Ficha central").GetComponent<FichaSprite>().numFicha, Hand(1) });
		Assert.Equal(new[] { "Bartholomew...", "RT.2", "Now playing: Ana", "Ana played 1|8" },
			new[] { "Info1/Background/Nombre", "Info0/NumTiles/Label", "IntroTurno(Clone)/Letrero/Label", "Small/Label" }.Select(Text));
	}

	[Fact]
	public void ANewGameAsksForItsStart()
	{
		Open(Me, 2, 0);
		Assert.Equal(new[] { 1, 0 }, new[] { Sent("loadnew"), Sent("loadold") });
	}

	// line 1 ends with a Double Stunt (3|8, 47): any tile follows it, and may be turned
	[Fact]
	public void ADroppedTileIsPlacedTurnedPlayedAndAnswered()
	{
		Board(Me, new[] { 17, 1 }, new[] { 30, 47 });
		GameObject tile = Drag(0);
		Drop(tile, Mark(1));
		Assert.True(tile.transform.parent == Line(1).transform && Shown("ButtonPlay"));
		Click("Ficha_0/Extra/turn");
		Click("ButtonPlay");
		Assert.Equal(new[] { GameId, Me, 2, -17, 1 }, Ints("savemov", "partida", "usuario", "tipo", "ficha", "fila"));
		Assert.Equal(new[] { 1, 1 }, new[] { Hand(0), Line(1).lastNum });
		Assert.True(GameObject.Find("Tiles/pos1") == null && Shown("ButtonEspera"));
		Scene.Answer("savemov", Panels("turns", Other, 1, "Ana;1(17)"));
		Assert.Equal(Other, Main.GetTurn());
		Assert.NotNull(GameObject.Find("Info1/Background/Turno"));
	}

	// a double tap turns a tile in the hand, and not once it is placed on a line
	[Fact]
	public void ADoubleTapTurnsOnlyATileNotYetPlaced()
	{
		Board(Me, new[] { 17, 1 }, new[] { 30, 47 });
		GameObject tile = GameObject.Find("Ficha_0");
		Transform piece = tile.transform.Find("Pieza");
		float before = piece.rotation.eulerAngles.z;
		tile.SendMessage("OnDoubleClick");
		Assert.Equal((before + 180f) % 360f, piece.rotation.eulerAngles.z, 2);
		Drop(Drag(0), Mark(1));
		before = piece.rotation.eulerAngles.z;
		tile.SendMessage("OnDoubleClick");
		Assert.Equal(before, piece.rotation.eulerAngles.z, 2);
	}

	// held at the right edge, a tile lets each next tile spring back into the slot before it
	[Fact]
	public void ATileHeldAtTheRightEdgeLetsTheOthersSpringIntoPlace()
	{
		Board(Me, new[] { 17, 1, 2, 6 });
		GameObject tile = GameObject.Find("Ficha_0");
		tile.SendMessage("OnPress", true);
		Host.RunFrame();
		tile.SendMessage("OnDrag", new Vector2(1350f, 0f));
		Host.Run(2f);
		Assert.Equal(new[] { "Ficha_1", "Ficha_2", "Ficha_3" }, Enumerable.Range(0, 3).Select(i => GameObject.Find("Tiles/pos" + i).transform.GetChild(0))
			.Where(t => t.localPosition == Vector3.zero).Select(t => t.name));
	}

	[Fact]
	public void DrawLastTakeAndPass()
	{
		Board(Me, new[] { 2 });
		Click("ButtonDraw");
		Assert.Equal(new[] { GameId, Me }, Ints("gettile", "partida", "usuario"));
		Assert.False(Last("gettile").GetBool("forced"));
		Scene.Answer("gettile", Reload(0, "ficha", 24, "forced", true));
		Assert.Equal(24, Hand(1));
		Click("2ndButton/ButtonUltima");
		Assert.Equal(L("HD_WARN_ULT_TOMA"), PopUp());
		Click("ButtonPass");
		Assert.Equal(2, Sent("savemov", 5));
	}

	// a move in another game leaves this board's count of moves alone
	[Fact]
	public void AnothersTileIsLaidOnItsLine()
	{
		Waiting();
		Scene.Answer("reload", Reload(1, "partida", GameId + 1, "tipo", 2, "ficha", 17, "fila", 1));
		Scene.Answer("reload", Reload(1, "tipo", 2, "ficha", 39, "fila", 2));
		Assert.Equal(new[] { 39, 5, Me }, new[] { Line(2).GetComponentInChildren<FichaSprite>().numFicha, Line(2).lastNum, Main.GetTurn() });
		Assert.True(Shown("ButtonDraw"));
		Assert.Equal("Bartholomew... played 5|8", Text("Small/Label"));
	}

	[Fact]
	public void TileNumbersAndHalvesAgree()
	{
		FichaSprite tile = Tile(new GameObject("t")).GetComponent<FichaSprite>();
		for (int n = 1, a = 0, b = 0; n <= 48; n++)
		{
			tile.SetNumFicha(n);
			Host.RunFrame();
			int up = tile.GetNumFichaArriba(), down = tile.GetNumFichaAbajo();
			bool special = n > 45;
			Assert.Equal(special ? new[] { -1, -1 } : new[] { a, b, a, b }, special ? new[] { up, down } : new[] { up, down, FichaSprite.GetNumArriba(n), FichaSprite.GetNumAbajo(n) });
			if (++b > 8) b = ++a;
			Assert.Equal(new[] { 46, 47, 48 }.Select(k => k == n), tile.transform.Find("Pieza/Especiales").Cast<Transform>().Select(t => t.gameObject.activeSelf));
		}
	}

	// the lines marked for a tile, and whether Draw gives one; a double 8|8 or a Double Stunt (47) on line 2 makes it
	// mandatory, and after the Double Stunt any tile follows
	[Theory]
	[InlineData(new[] { 17 }, 0, "1", false)]
	[InlineData(new[] { 39 }, 0, "13", false)]
	[InlineData(new[] { 2 }, 0, "", true)]
	[InlineData(new[] { 17 }, 45, "2", false)]
	[InlineData(new[] { 6 }, 45, "", true)]
	[InlineData(new[] { 2 }, 47, "2", false)]
	[InlineData(new[] { 48, 6 }, 0, "3", false)]
	[InlineData(new[] { 48, 2 }, 0, "", true)]
	[InlineData(new[] { 47 }, 0, "13", false)]
	public void WhichLinesAcceptATile(int[] hand, int line2, string marked, bool draws)
	{
		Board(Me, hand, new int[0], line2 > 0 ? new[] { line2 } : new int[0]);
		Click("ButtonDraw");
		Assert.Equal(draws ? 1 : 0, Sent("gettile"));
		Assert.Equal(draws ? null : L("HD_WARN_DRAW"), PopUp());
		Drag(0);
		Assert.Equal(marked, string.Concat(new[] { 1, 2, 3 }.Where(l => Mark(l) != null)));
	}

	// a double must be covered and opens two lines; a Block Buster blocks its line until the pass
	[Theory]
	[InlineData(45, 2, "HD_WARN_DOBLE", "ButtonDraw")]
	[InlineData(48, 9, "HD_WARN_BLOCK", "ButtonPass")]
	public void DoublesAndBlockBusters(int tile, int other, string popUp, string button)
	{
		Board(Me, new[] { tile, other });
		Play(0, 1);
		Assert.True(Line(1).mandatory && Shown(button));
		Assert.Equal(L(popUp), PopUp());
		Assert.Equal(tile == 48, Main.isBlockBusterOpen());
		Host.Run(1f);
		if (tile == 45)
			Assert.Equal(new[] { 8, 8 }, new[] { Line(4).lastNum, Line(5).lastNum });
		else
		{
			Click("ButtonPass");
			Assert.True(Sent("savemov", 6) == 1 && !Line(1).mandatory);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheLastTile(bool called)
	{
		Board(Me, new[] { 17 });
		for (int i = 0; i < (called ? 2 : 0); i++) Click("2ndButton/ButtonUltima");
		Play(0, 1);
		int once = called ? 1 : 0;
		Assert.Equal(new[] { once, once, once }, new[] { Sent("lasttake"), Sent("notificacion"), Sent("roundend") });
		if (called)
			Assert.Equal(new[] { GameId, 3, 1, Me }, Ints("roundend", "partida", "maxRound", "Round", "ender"));
		else
		{
			Assert.True(Last("gettile").GetBool("forced"));
			Assert.Equal(1, Sent("savemov", 5));
			Assert.Equal(L("HD_WARN_ULT_PEN"), PopUp());
			Scene.Answer("gettile", Reload(0, "ficha", 24, "forced", true));
			Assert.Equal(24, Hand(0));
		}
	}

	// line 1: 3|8, then a Double Stunt on the 3, then 5|6: it asks for 3|5
	[Theory]
	[InlineData(27, 1)]
	[InlineData(28, 0)]
	public void StealingWithADoubleStunt(int tile, int steals)
	{
		Board(Me, new[] { tile }, new[] { 30, 47, 37 });
		Drop(Drag(0), Line(1).GetComponentsInChildren<FichaSprite>().First(f => f.numFicha == 47).transform);
		Assert.Equal(steals, Sent("stealtile"));
		if (steals > 0) Assert.Equal(new[] { GameId, Me, tile }, Ints("stealtile", "partida", "usuario", "tile"));
	}

	[Fact]
	public void AnothersPassOpensTheirLinesAndChatAndLastTakeNotices()
	{
		Waiting();
		Scene.Answer("reload", Reload(1, "tipo", 5, "doubCont", 0));
		Assert.True(Line(2).open);
		Scene.Answer("reload", Reload(5));
		Assert.Equal("1", Text("ButtonChat/Notifications"));
		Scene.Answer("reload", Reload(6, "message", "HD_WARN_ULT_TOMA_2-Bartholomew Long"));
		Host.Run(7f);
		Assert.Equal("Bartholomew Long has called Last take: only one tile left!", PopUp());
	}

	// a steal, a reload of type 7 or one out of step (type 1, the tiles given back) asks for the players again;
	// the game's end or a give-up (type 3) leaves
	[Theory]
	[InlineData("reload", 1, "loadplayers")]
	[InlineData("stealtile", 7, "loadplayers")]
	[InlineData("reload", 7, "loadplayers")]
	[InlineData("gameend", 3, "userMenu")]
	[InlineData("reload", 3, "userMenu")]
	public void ReloadingOrLeaving(string cmd, int type, string outcome)
	{
		Waiting();
		Scene.Answer(cmd, Reload(type, "movNum", 9));
		Host.Run(2f);
		Assert.Equal(outcome, Sent("loadplayers") > 0 ? "loadplayers" : Application.loadedLevelName);
		if (type == 3) return;
		Assert.Equal(new[] { GameId }, Ints("loadplayers", "partida"));
		Assert.Equal(type == 1, GameObject.Find("Tiles").transform.childCount == 0);
	}

	// the results of roundend or reload type 4; roundend passes the round (passround) unless the game is over
	[Theory]
	[InlineData("roundend", 0, 1)]
	[InlineData("roundend", 1, 0)]
	[InlineData("reload", 0, 0)]
	public void TheRoundsEnd(string cmd, int end, int passes)
	{
		Waiting();
		SFSObject o = Reload(4, "end", end, "idgame", GameId, "round", 1, "puntos", new[] { 3, 9 });
		Scene.Answer(cmd, o);
		Assert.Equal(end == 1, GameObject.Find("EndRonda/Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver);
		Assert.Equal(2, Main.GetRound());
		Assert.Equal(passes, Sent("passround"));
		if (passes == 0) return;
		Assert.Equal(new[] { 3, 9 }, Last("passround").GetIntArray("points"));
		Scene.Answer("passround", o);
		Assert.Null(GameObject.Find("UI GameMenu/Camera/Anchor/PrefabMenuInformacion"));
	}
}
