// Job 13: the round and game results (answers `loadroundinfo`, `loadprevroundinfo`).
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static GameScene;

public class ResultsTests : HostTest
{
	/// <summary>
	/// Centro holds the open results panel; the arrow test expects exactly one child there after a
	/// switch.
	/// </summary>
	public const string Centro = "PosicionadorCentro/Centro", Info = "UI GameMenu/Camera/Anchor/PrefabMenuInformacion";

	/// <summary>
	/// Returns the latest request of any command, unlike ServerStandIn.Last, which filters by
	/// command.
	/// </summary>
	public static SentRequest Sent() { return ServerStandIn.Requests.Last(); }

	// a results panel: its loader, the close button at Fondo/Base, the arrows at Fondo/Flechas
	static void Panel(string name, params System.Type[] s)
	{
		// The types must come in the order loader, right-arrow handler, left-arrow handler. The
		// Esponjin and Admit images start hidden, so the past-round test sees which ones the
		// answer turns on.
		GameObject p = Scene.Prefab(name, "Fondo/Base/Label", "Cabeceras/Label", "Datos/Mensaje/Label");
		p.AddComponent(s[0]);
		Scene.On<OnRoundInfoClose>(p, "Fondo/Base");
		Scene.Child(p, "Fondo/Flechas/Der").AddComponent(s[1]);
		Scene.Child(p, "Fondo/Flechas/Izq").AddComponent(s[2]);
		foreach (string l in new[] { "Puntos/Puntos1", "Puntos/Puntos2", "Puntos/PuntosTot", "Nombres/Nombre1", "Nombres/Nombre2" }) Scene.On<UILabel>(p, "Datos/Lista" + l);
		foreach (string m in new[] { "1/Esponjin", "2/Esponjin", "1/Admit", "2/Admit" }) Scene.Child(p, "Datos/ListaImag/Pos" + m).SetActive(false);
	}

	// the game in a round, a panel as the arrows show it: Ronda of player `num`, EndRonda of round offset `num`
	static Transform Show(int round, string prefab, int num)
	{
		// Sets up the game in the given round and registers the three panel prefabs. With a null
		// prefab it stops there and returns null.
		GameScene.Open(Me);
		GameObject.Find("Main").GetComponent<Game>().SetRound(round);
		Panel("Ronda", typeof(OnRoundInfoLoad), typeof(OnRoundInfoDer), typeof(OnRoundInfoIzq));
		Panel("General", typeof(OnGeneralInfoLoad), typeof(OnGeneralInfoDer), typeof(OnGeneralInfoIzq));
		Panel("PrevRound", typeof(OnPrevRoundInfoLoad), typeof(OnPrevRoundInfoDer), typeof(OnPrevRoundInfoIzq));
		if (prefab == null) return null;
		GameObject go = NGUITools.AddChild(GameObject.Find(Centro), (GameObject)Resources.Load(prefab));
		// The past-round panel goes under the name EndRonda, the name the arrows give it and the
		// arrow test expects.
		go.name = prefab == "PrevRound" ? "EndRonda" : prefab;
		// The number is set before RunFrame, so it is in place when the loader's Start runs in
		// that frame.
		if (prefab == "Ronda") go.GetComponent<OnRoundInfoLoad>().playerNum = num;
		if (prefab == "PrevRound") go.GetComponent<OnPrevRoundInfoLoad>().rondaNum = num;
		Host.RunFrame();
		return go.transform;
	}

	[Fact]
	public void APlayersButtonOpensTheirRoundAndTheAnswerFillsIt()
	{
		Show(1, null, 0);
		GameObject.Find(Info).transform.Find("Info1").gameObject.SetActive(true);
		GameObject button = Scene.Add<OnMenuInfo1Click>(Info + "/Info1/Background/Boton").gameObject;
		Host.RunFrame();
		button.SendMessage("OnClick");
		// One second lets the button's delayed opening happen before the request is read.
		Host.Run(1f);
		Assert.Equal(new[] { Other, GameId }, new[] { Sent().Params.GetInt("player"), Sent().Params.GetInt("game") });
		// This is null only when both Display/Small and the info menu are hidden, because
		// GameObject.Find skips inactive objects.
		Assert.Null(GameObject.Find("Display/Small") ?? GameObject.Find(Info));
		Scene.Answer("loadroundinfo", Scene.Sfs("puntos", new[] { 3, 5 }, "length", 2, "name", "Bob"));
		Transform r = GameObject.Find(Centro + "/Ronda").transform;
		// Points 3 and 5 show 5 for the second column and 8 (3 + 5) as the total.
		Assert.Equal(new[] { "5", "8", "Bob" }, new[] { Scene.Text(r, "Datos/ListaPuntos/Puntos2"), Scene.Text(r, "Datos/ListaPuntos/PuntosTot"), Scene.Text(r, "Cabeceras/Label") });
		// its menu button hides it; the round opened next takes the next answer
		GameObject menu = Scene.Child(r.gameObject, "Fondo/Menu");
		menu.AddComponent<OnRoundInfoClick>();
		Host.RunFrame();
		menu.SendMessage("OnClick");
		button.SendMessage("OnClick");
		Host.Run(1f);
		Scene.Answer("loadroundinfo", Scene.Sfs("puntos", new[] { 4, 6 }, "length", 2, "name", "Bob"));
		// The second answer, 4 and 6, totals 10 and not 18, so the reopened panel starts from
		// fresh points.
		Assert.Equal("10", Scene.Text(GameObject.Find(Centro + "/Ronda").transform, "Datos/ListaPuntos/PuntosTot"));
	}

	// players 1..N, past rounds (oldest first), the general table, player 1...; `asked`: the player or round
	[Theory]
	[InlineData("Ronda", 2, "Der", 1, "General", Me)]
	[InlineData("Ronda", 2, "Der", 3, "EndRonda", 1)]
	[InlineData("Ronda", 1, "Izq", 1, "General", Me)]
	[InlineData("PrevRound", -1, "Der", 3, "General", Me)]
	[InlineData("PrevRound", -2, "Izq", 3, "Ronda", Other)]
	[InlineData("General", 0, "Der", 3, "Ronda", Me)]
	[InlineData("General", 0, "Izq", 3, "EndRonda", 2)]
	[InlineData("General", 0, "Izq", 1, "Ronda", Other)]
	public void TheArrowsOpenTheNextPanelAndDestroyTheirs(string prefab, int num, string arrow, int round, string next, int asked)
	{
		// In round 3, player 2's right arrow opens past round 1, the oldest. From the general
		// table the left arrow opens round 2, the newest. In round 1 there are no past rounds, so
		// player 2's right arrow opens the table directly. The test waits 1.5 s, then expects a
		// single child under Centro, which shows the old panel is gone.
		Show(round, prefab, num).Find("Fondo/Flechas/" + arrow).gameObject.SendMessage("OnClick");
		Host.Run(1.5f);
		Transform c = GameObject.Find(Centro).transform;
		// Past rounds are asked for with loadprevroundinfo by "round"; players and the table use
		// loadroundinfo by "player".
		bool prev = next == "EndRonda";
		Assert.Equal(new object[] { 1, next, prev ? "loadprevroundinfo" : "loadroundinfo", asked },
			new object[] { c.childCount, c.GetChild(0).name, Sent().Command, Sent().Params.GetInt(prev ? "round" : "player") });
	}

	[Fact]
	public void TheAnswerFillsTheGeneralTableOpenedFromTheLastPlayer()
	{
		Show(1, "Ronda", 2).Find("Fondo/Flechas/Der").gameObject.SendMessage("OnClick");
		Host.RunFrame();
		// The 16-character second name shows only its 11 letters before the space.
		Scene.Answer("loadroundinfo", Scene.Sfs("allNames", new[] { "Ana", "Bartholomew Long" }, "allPuntos", new[] { 20, 14 }));
		Transform g = GameObject.Find(Centro + "/General").transform;
		Assert.Equal(new[] { "Bartholomew", "14" }, new[] { Scene.Text(g, "Datos/ListaNombres/Nombre2"), Scene.Text(g, "Datos/ListaPuntos/Puntos2") });
	}

	[Fact]
	public void APastRoundShowsItsWinnerPointsAndTicketHolder()
	{
		// Offset -1 in round 3 gives a header for round 2 (3 - 1). Ticket 0 turns on Admit at
		// position 1, and Esponjin shows only at position 2, whose points are 0.
		Transform p = Show(3, "PrevRound", -1);
		Scene.Answer("loadprevroundinfo", Scene.Sfs("puntos", new[] { 10, 0 }, "ticket", 0, "roundwinner", "Bob", "playerNames", new[] { "Ana", "Bob" }));
		Assert.Equal(new[] { "Ha ganado Bob!!", " Final de Ronda 2", "10" }, new[] { Scene.Text(p, "Datos/Mensaje/Label"), Scene.Text(p, "Cabeceras/Label"), Scene.Text(p, "Datos/ListaPuntos/Puntos1") });
		Assert.Equal(new[] { false, true, true, false }, new[] { "1/Esponjin", "2/Esponjin", "1/Admit", "2/Admit" }.Select(s => p.Find("Datos/ListaImag/Pos" + s).gameObject.activeSelf));
	}

	// during play it closes; at a round's end it asks for the players; at the game's end it ends the game
	[Theory]
	[InlineData(false, false, "loadroundinfo", "player", Me)]
	[InlineData(true, false, "loadplayers", "partida", GameId)]
	[InlineData(true, true, "gameend", "game", GameId)]
	public void TheCloseButton(bool isEnd, bool isGameOver, string cmd, string key, int value)
	{
		// During play the last request is still the panel's own loadroundinfo for Me, so closing
		// sends nothing new. At a round's end it asks for loadplayers; at game over it sends
		// gameend and loads userMenu.
		OnRoundInfoClose close = Show(2, "Ronda", 1).Find("Fondo/Base").GetComponent<OnRoundInfoClose>();
		close.isEnd = isEnd;
		close.isGameOver = isGameOver;
		GameObject small = GameObject.Find("Display/Small"), info = GameObject.Find(Info);
		// Both are hidden first, so the last assertion can show whether closing brought them back.
		small.SetActive(false);
		info.SetActive(false);
		close.SendMessage("OnClick");
		Host.Run(1.5f);
		Assert.Equal(new object[] { isGameOver ? "userMenu" : "game", cmd, value }, new object[] { Application.loadedLevelName, Sent().Command, Sent().Params.GetInt(key) });
		// Only a close during play shows both again and removes the Ronda panel.
		Assert.Equal(!isEnd, small.activeSelf && info.activeSelf && GameObject.Find(Centro + "/Ronda") == null);
	}

	// a laid tile (its FichaSprite not drawn here), numbered and placed
	static GameObject Laid(GameObject parent, string path, int num, Vector3 at)
	{
		FichaSprite f = Scene.On<FichaSprite>(parent, path);
		// The sprite is disabled so it does not draw; only its number and position matter.
		f.enabled = false;
		f.numFicha = num;
		f.transform.localPosition = at;
		return f.gameObject;
	}

	[Fact]
	public void APanelsTileCentresTheScaledBoardOnThatTile()
	{
		GameObject filas = Scene.Path(Filas);
		Laid(filas, "0/a", 5, new Vector3(10, 20, 0));
		Laid(filas, "1/a", 12, new Vector3(30, -60, 0));
		Transform board = GameObject.Find(Constants.TABLERO).transform;
		board.localScale = new Vector3(2, 2, 1);
		UIPanel panel = Scene.Add<UIPanel>("UI GameMenu/Camera/Anchor");
		panel.widgetsAreStatic = true;
		// The info tile carries 12, matching the tile laid at (30, -60). On a board scaled by 2,
		// centring on it gives (-60, 120), the negated scaled position. The tile numbered 5 is
		// ignored.
		GameObject tile = Laid(Scene.Path(Info + "/Info1/Ficha"), "Ficha", 12, Vector3.zero);
		tile.AddComponent<OnMenuInfo2Click>();
		Host.RunFrame();
		tile.SendMessage("OnClick");
		Assert.Equal(new Vector3(-60, 120, 0), board.localPosition);
		// The click also clears widgetsAreStatic on the menu's panel.
		Assert.False(panel.widgetsAreStatic);
	}

	// the title switches between the general table and the players' panels; the round button shows these
	[Fact]
	public void TheTitleAndTheRoundButtonSwitchThePanels()
	{
		Scene.Add<UIPanel>("UI Board/Camera/Anchor/PanelNotifications");
		GameObject centro = Scene.Path("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/" + Centro);
		GameObject general = Scene.Child(centro, "General"), ronda = Scene.Child(centro, "Ronda"), info = Scene.Path(Info);
		Scene.Child(ronda, "Datos/ListaPuntos");
		GameObject title = Scene.Add<OnTitleClick>("UI Board/Camera/Anchor/Titulo").gameObject;
		GameObject round = Scene.Add<OnRoundInfoClick>("UI Board/Menu/Fondo/Boton").gameObject;
		Host.RunFrame();
		// The first click shows the info menu and hides both panels. The second shows the general
		// table and hides the menu. The round button shows the menu and hides its own Menu object.
		title.SendMessage("OnClick");
		Assert.Equal(new[] { false, true, false }, new[] { general.activeSelf, info.activeSelf, ronda.activeSelf });
		title.SendMessage("OnClick");
		Assert.Equal(new[] { true, false }, new[] { general.activeSelf, info.activeSelf });
		round.SendMessage("OnClick");
		Assert.Equal(new[] { true, false }, new[] { info.activeSelf, round.transform.parent.parent.gameObject.activeSelf });
	}
}
