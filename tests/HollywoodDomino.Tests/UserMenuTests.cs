// Jobs 3 to 5 on the userMenu scene: your games (loadgames, pages, arrows, help screens), filters, opening a game.
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class UserMenuTests : HostTest
{
	/// <summary>
	/// P is the panel path prefix that the other constants build on. Arrows is completed with
	/// "Der/1" or "Izq/1", as in Arrows + "Der/1".
	/// </summary>
	const string P = "UI UserMenu/Camera/Anchor/Panel/", Friends = P + "FiltroNombre/Posicionador/Amigos",
		Show = P + "YourTurn/Desplegador/Boton", Arrows = P + "YourTurn/Flechas/Flecha_";
	/// <summary>
	/// Me is stored as playId and is also the value in Turns that marks a game as your turn.
	/// </summary>
	const int Me = 7;
	/// <summary>
	/// Parallel arrays where index i describes game i + 1. For example game 1 is 0 days old, round
	/// 2 of 5, with 11 tiles, your turn, type 1, 2 players, level 0 and state 1, which gives "ROUND
	/// 2/5" and "11" in the first test.
	/// </summary>
	static readonly int[] Ages = { 0, 2, 5, 10, 61, 1, 0, 0 }, Rounds = { 2, 3, 4, 1, 2, 3, 4, 1 }, Max = { 5, 5, 5, 5, 5, 5, 5, 5 },
		Tiles = { 11, 12, 13, 14, 15, 16, 17, 18 }, Turns = { Me, 3, Me, 3, Me, 3, Me, 3 }, Types = { 1, 2, 3, 1, 2, 3, 1, 2 },
		NumPla = { 2, 3, 4, 5, 6, 8, 2, 2 }, Levels = { 0, 3, 5, 7, 5, 3, 5, 5 }, States = { 1, 0, 2, 1, 1, 1, 1, 1 };

	// the date of a game `age` days old
	static string Day(int age)
	{
		// Menu appends " 00:00:00" to this date; the date label test expects the bare "yyyy-MM-dd"
		// form back.
		return System.DateTime.Now.AddDays(-age).ToString("yyyy-MM-dd");
	}

	// the userMenu scene: five pages of two clapperboards, the arrows, the filter panels (hidden), the friends board
	internal static void BuildUserMenu()
	{
		Scene.Add<Camera>("UI UserMenu/Camera");
		GameObject panel = Scene.Path(P.TrimEnd('/'));
		Labels(panel, "Titulo/Label", "NewProduction/Label");
		GameObject pos = Scene.On<PositionBoard>(panel, "YourTurn/Posicionador").gameObject;
		for (int i = 1; i <= 5; i++)
		{
			GameObject page = Scene.Child(pos, "YourTurnGames(Clone)00" + i);
			page.AddComponent<FillGames>();
			Scene.On<UILabel>(page, "Label").gameObject.SetActive(false);
			for (int c = 0; c < 2; c++)
			{
				GameObject clap = Scene.Child(page, "Claquetas/Claqueta" + c);
				Labels(clap, "Posicionador/Titulo/Title", "Posicionador/Date", "Posicionador/Rounds", "Posicionador/RemTiles");
				foreach (string l in new[] { "Estrella", "Rueda" }) Scene.On<UISprite>(clap, "Posicionador/" + l);
				Scene.Child(clap, "Posicionador/Claqueta/Sprite (claqueta_capa_1)");
				clap.AddComponent<AudioSource>();
			}
			page.SetActive(false);
		}
		foreach (string a in new[] { "Der", "Izq" })
		{
			OnArrowClick arrow = Scene.On<OnArrowClick>(panel, "YourTurn/Flechas/Flecha_" + a + "/1");
			// Der gets the "left" direction and Izq gets "right"; the arrow theory maps "left"
			// back to Der the same way.
			arrow.dir = a == "Der" ? "left" : "right";
			arrow.gameObject.SetActive(false);
		}
		Scene.On<OnShowFiltersClick>(panel, "YourTurn/Desplegador/Boton");
		Scene.On<OnChangeFilter>(panel, "CambiarFiltro");
		GameObject others = Scene.Child(panel, "FiltroOtros/Posicionador");
		Scene.On<OnTypeSelectClick>(others, "Opc1");
		Scene.On<OnDateSelectClick>(others, "Opc2");
		// The slider starts at 0.5 and the count label at "3"; the filter theories overwrite these
		// before checking.
		Scene.On<UISlider>(others, "Opc2/Slider").sliderValue = 0.5f;
		Scene.On<OnLevelSelectClick>(others, "Opc3");
		for (int c = 1; c <= 3; c++) { Scene.On<UICheckbox>(others, "Opc1/Checkbox" + c); Scene.On<UICheckbox>(others, "Opc3/Checkbox" + c); }
		Scene.On<OnFlechaDerechaClick>(others, "Opc4/Mas");
		Scene.On<OnFlechaIzquierdaClick>(others, "Opc4/Menos");
		Scene.On<UILabel>(others, "Opc4/Marcador/Label").text = "3";
		// Both filter panels start hidden; because GameObject.Find skips inactive objects, a null
		// result in the tests means a panel is hidden.
		others.SetActive(false);
		Scene.Child(Scene.On<OnTablonClick>(panel, "FiltroNombre/Posicionador/Amigos").gameObject, "Jugadores");
		Scene.Child(panel, "FiltroNombre/Posicionador").SetActive(false);
		// LoadUsersGames is added last, after every child it may look up already exists.
		panel.AddComponent<LoadUsersGames>();
	}

	// connects, loads userMenu (help already seen unless firstTime) and answers loadgames with the first n games
	static void Menu(int n, bool firstTime = false)
	{
		// A negative n loads the scene but never answers loadgames. If firstTime is false,
		// FirstTime is set to 1 so no help screen opens.
		Scene.Connect();
		PlayerPrefs.SetInt("playId", Me);
		PlayerPrefs.SetInt("levelPlay", 5);
		if (!firstTime) PlayerPrefs.SetInt("FirstTime", 1);
		Scene.Load("userMenu", BuildUserMenu);
		// One frame lets the scene's components start and send loadgames before the answer below
		// arrives.
		Host.RunFrame();
		if (n < 0) return;
		int[] ids = Enumerable.Range(1, n).ToArray();
		ISFSObject games = new SFSObject();
		games.PutIntArray("idspartidas", ids);
		games.PutUtfStringArray("namespartidas", ids.Select(i => "Game " + i).ToArray());
		// Ages is indexed by i - 1, so n can be at most 8, the length of every data array.
		games.PutUtfStringArray("datespartidas", ids.Select(i => Day(Ages[i - 1]) + " 00:00:00").ToArray());
		// Each array is cut to its first n entries so that every list in the answer has the same
		// length as idspartidas.
		foreach (var (key, values) in new[] { ("roundspartidas", Rounds), ("roundmaxpartidas", Max), ("remtilespartidas", Tiles), ("turnspartidas", Turns), ("typespartidas", Types), ("numplayers", NumPla), ("levels", Levels), ("statespartidas", States) })
			games.PutIntArray(key, values.Take(n).ToArray());
		Scene.Answer("loadgames", games);
	}

	static Transform Pages { get { return GameObject.Find(P + "YourTurn/Posicionador").transform; } }
	static Transform Clap(int page, int c) { return Pages.Find("YourTurnGames(Clone)00" + page + "/Claquetas/Claqueta" + c); }
	internal static void Labels(GameObject root, params string[] paths) { foreach (string l in paths) Scene.On<UILabel>(root, l); }
	static void Click(string path) { GameObject.Find(path).SendMessage("OnClick"); }
	internal static void Click(Transform t) { t.gameObject.SendMessage("OnClick"); }

	// the ids of the games shown, on every page
	static int[] Shown()
	{
		// Only active Game components are collected. Distinct makes a game drawn on two pages
		// count once, and the ids come back sorted.
		return Pages.gameObject.GetComponentsInChildren<Game>(false).Select(g => g.GetId()).Distinct().OrderBy(i => i).ToArray();
	}

	[Fact]
	public void LoadGamesFillsTheClapperboardsAndShowsTheArrows()
	{
		Menu(3);
		Assert.Equal(Me, ServerStandIn.Last("loadgames").GetInt("usuario"));
		// With three games, game 1 is expected on the middle page, 003, in Claqueta0.
		Assert.Equal(new[] { "Game 1", Day(0), "ROUND 2/5", "11" }, new[] { "Titulo/Title", "Date", "Rounds", "RemTiles" }.Select(l => Scene.Text(Clap(3, 0), "Posicionador/" + l)));
		Assert.Equal(new[] { 1, 2, 3 }, Shown());
		Assert.NotNull(GameObject.Find(Arrows + "Der/1"));
	}

	// up to two games fit one page: no arrows; none shows the empty list's label
	[Theory]
	[InlineData(0, true)]
	[InlineData(2, false)]
	public void TwoGamesOrFewerShowOnePageWithoutArrows(int games, bool emptyLabel)
	{
		Menu(games);
		Transform pos = Pages;
		// Index 2 is page 003; with two games or fewer it is the only page made active.
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => pos.GetChild(i).gameObject.activeSelf));
		Assert.Equal(Enumerable.Range(1, games), Shown());
		Assert.Equal(emptyLabel, pos.Find("YourTurnGames(Clone)003/Label").gameObject.activeSelf);
		if (emptyLabel) Assert.Equal(Language.Get("HD_USMENU_VACIO"), Scene.Text(pos, "YourTurnGames(Clone)003/Label"));
		// A null result means the right arrow stayed inactive, because there is no second page to
		// move to.
		Assert.Null(GameObject.Find(Arrows + "Der/1"));
	}

	// states 0 and 2: golden ticket, sponge; else the star only on your turn; the type gives the wheel;
	// a page redrawn after a click shows its new game's star, whatever it hid before
	[Theory]
	[InlineData(0, 3, 0, "estrella_selector", true, "claqueta_part_priv")]
	[InlineData(0, 3, 1, "GoldenTicket", true, "claqueta_part_pub")]
	[InlineData(0, 4, 0, "esponjin", true, "claqueta_part_vip")]
	[InlineData(0, 4, 1, "estrella_selector", false, "claqueta_part_priv")]
	[InlineData(1, 1, 1, "GoldenTicket", true, "claqueta_part_pub")]
	public void TheStarAndTheWheelFollowTheGame(int clicks, int page, int c, string star, bool starShown, string wheel)
	{
		Menu(6);
		for (int i = 0; i < clicks; i++) { Click(Arrows + "Der/1"); Host.Run(1.2f); }
		Transform estrella = Clap(page, c).Find("Posicionador/Estrella");
		Assert.Equal(star, estrella.GetComponent<UISprite>().spriteName);
		Assert.Equal(starShown, estrella.gameObject.activeSelf);
		Assert.Equal(wheel, Clap(page, c).Find("Posicionador/Rueda").GetComponent<UISprite>().spriteName);
	}

	// each click moves the pages by one; the page that wraps round is redrawn 5 pages on, modulo the pages of games
	[Theory]
	[InlineData(6, "left", 4, 3)]
	[InlineData(6, "right", 4, 5)]
	[InlineData(8, "right", 5, 7)]
	[InlineData(3, "left", 3, 3)]
	public void ArrowsMoveThePagesRoundTheGames(int games, string dir, int clicks, int firstShown)
	{
		// firstShown is the id in Claqueta0 of the page in view; with two games a page it is
		// always odd.
		Menu(games);
		string arrow = Arrows + (dir == "left" ? "Der/1" : "Izq/1");
		for (int i = 0; i < clicks; i++) { Click(arrow); Host.Run(1.2f); }
		Assert.Equal(firstShown, Visible());
	}

	// the first game of the page in view
	static int Visible()
	{
		Transform pos = Pages;
		// The page in view is the one whose x plus the holder's x is within 1 of zero. Single
		// throws if no page, or more than one, is centred.
		Transform visible = Enumerable.Range(0, 5).Select(pos.GetChild).Single(t => Mathf.Abs(t.localPosition.x + pos.localPosition.x) < 1f);
		return visible.Find("Claquetas/Claqueta0").GetComponent<Game>().GetId();
	}

	// a swipe moves the pages one page, as the arrow of its way does; both arrows still move them after it
	[Fact]
	public void SwipesMoveThePagesAndLeaveBothArrowsWorking()
	{
		Menu(6);
		Host.RunFrame();
		foreach (var (swipe, arrow, shown) in new[] { (FingerGestures.SwipeDirection.LEFT, "Der", 5), (FingerGestures.SwipeDirection.RIGHT, "Izq", 1) })
		{
			// A left swipe starts at x 1400 and a right one at x 100, both at y 1200. Left then
			// Der is expected to bring game 5 into view, and right then Izq to bring back game 1.
			FingerGestures.RaiseSwipe(new Vector2(swipe == FingerGestures.SwipeDirection.LEFT ? 1400f : 100f, 1200f), swipe, 1f);
			Host.Run(1.2f);
			Click(Arrows + arrow + "/1");
			Host.Run(1.2f);
			Assert.Equal(shown, Visible());
		}
	}

	// the first start shows Ayuda1; the arrows go round Ayuda1 to Ayuda8
	[Theory]
	[InlineData("Der", 1, 2)]
	[InlineData("Izq", 1, 8)]
	[InlineData("Der", 8, 1)]
	public void HelpScreensGoRound(string arrow, int clicks, int expected)
	{
		// Each of the eight help prefabs carries its number in OnHelpLoad1.id, so the test can
		// read which screen is shown.
		for (int i = 1; i <= 8; i++) // the help screens' prefabs
		{
			GameObject help = Scene.Prefab("Ayuda" + i, "Fondo/Base", "Fondo/Collider");
			help.AddComponent<OnHelpLoad1>().id = i;
			Scene.On<OnHelpRightClick>(help, "Fondo/Flechas/Der");
			Scene.On<OnHelpLeftClick>(help, "Fondo/Flechas/Izq");
		}
		// firstTime leaves FirstTime unset so Ayuda1 opens, and -1 skips the loadgames answer.
		Menu(-1, true);
		// Waiting 1.5 units before each click and after the last one lets each screen finish
		// moving in. Der once from 1 gives 2, Izq once gives 8, and Der eight times wraps back to
		// 1.
		for (int i = 0; i < clicks; i++) { Host.Run(1.5f); Click("UI UserMenu/Camera/Anchor/Ayuda/Fondo/Flechas/" + arrow); }
		Host.Run(1.5f);
		GameObject shown = GameObject.Find("UI UserMenu/Camera/Anchor/Ayuda");
		Assert.Equal(expected, shown.GetComponent<OnHelpLoad1>().id);
		Assert.Equal(0f, shown.transform.localPosition.x);
		Assert.Equal(2, shown.transform.parent.childCount); // the panel and one help screen
	}

	[Fact]
	public void ShowAndChangeFilterSwitchThePanels()
	{
		Menu(3);
		Click(Show);
		Assert.Null(GameObject.Find(P + "NewProduction"));
		Assert.NotNull(GameObject.Find(P + "FiltroNombre/Posicionador"));
		Click(P + "CambiarFiltro");
		Assert.Null(GameObject.Find(P + "FiltroNombre/Posicionador"));
		Assert.NotNull(GameObject.Find(P + "FiltroOtros/Posicionador"));
		Click(Show);
		Assert.Null(GameObject.Find(P + "FiltroOtros/Posicionador"));
		Assert.NotNull(GameObject.Find(P + "NewProduction"));
	}

	static Transform Filters()
	{
		// Six games, with FiltroOtros made active by hand and one frame run so its components
		// start.
		Menu(6);
		GameObject others = Scene.Child(GameObject.Find(P + "FiltroOtros"), "Posicionador");
		others.SetActive(true);
		Host.RunFrame();
		return others.transform;
	}

	// Opc1: private, public, VIP; Opc3: levels under, at, over yours (5); level 0 always passes
	[Theory]
	[InlineData("Opc1", false, true, true, 2, 3, 5, 6)]
	[InlineData("Opc1", true, false, false, 1, 4)]
	[InlineData("Opc1", false, false, false)]
	[InlineData("Opc3", true, false, false, 1, 2, 6)]
	[InlineData("Opc3", false, true, false, 1, 3, 5)]
	[InlineData("Opc3", false, false, true, 1, 4)]
	public void CheckboxFiltersShowThePassingGames(string option, bool c1, bool c2, bool c3, params int[] shown)
	{
		Transform opc = Filters().Find(option);
		bool[] boxes = { c1, c2, c3 };
		for (int i = 0; i < 3; i++) opc.Find("Checkbox" + (i + 1)).GetComponent<UICheckbox>().isChecked = boxes[i];
		Click(opc);
		Assert.Equal(shown, Shown());
	}

	// stops: any date, under 7, under 3, under 1 day old (games 0, 2, 5, 10, 61, 1 days old)
	[Theory]
	[InlineData(0f, 1, 2, 3, 4, 5, 6)]
	[InlineData(1f / 3, 1, 2, 3, 6)]
	[InlineData(2f / 3, 1, 2, 6)]
	[InlineData(1f, 1)]
	public void DateSliderStopsShowTheRecentGames(float stop, params int[] shown)
	{
		Filters().Find("Opc2/Slider").GetComponent<UISlider>().sliderValue = stop;
		Assert.Equal(shown, Shown());
	}

	// the count goes from 2 to 8; games for up to that many pass (games for 2, 3, 4, 5, 6, 8)
	[Theory]
	[InlineData("Mas", "3", "4", 1, 2, 3)]
	[InlineData("Mas", "8", "8", 1, 2, 3, 4, 5, 6)]
	[InlineData("Menos", "3", "2", 1)]
	[InlineData("Menos", "2", "2", 1)]
	public void PlayerArrowsCountFromTwoToEight(string arrow, string before, string after, params int[] shown)
	{
		Transform opc = Filters().Find("Opc4");
		UILabel count = opc.Find("Marcador/Label").GetComponent<UILabel>();
		count.text = before;
		Click(opc.Find(arrow));
		Assert.Equal(after, count.text);
		Assert.Equal(shown, Shown());
	}

	// opens the friends' list (answered if given), types, picks the friend at a place; returns the names listed
	static string[] PickFriend(string typed, int pick, ISFSObject answer = null)
	{
		// Only the first call passes an answer to friendlist; later calls run one frame with the
		// list already loaded.
		Click(Friends);
		if (answer != null) Scene.Answer("friendlist", answer); else Host.RunFrame();
		Transform menu = GameObject.Find(Friends + "/Nuevo Rodaje2(Clone)").transform;
		menu.Find("Input").GetComponent<UIInput>().text = typed;
		// Two frames let the typed text filter the list before the labels are read.
		Host.RunFrame();
		Host.RunFrame();
		Transform friends = menu.Find("Friends");
		string[] listed = Enumerable.Range(0, friends.childCount).Select(i => Scene.Text(friends.GetChild(i), "Label")).ToArray();
		Click(friends.GetChild(pick));
		Host.RunFrame();
		return listed;
	}

	[Fact]
	public void FriendsBoardListsMatchingFriendsAddsAndRemovesPlayers()
	{
		Scene.On<UIInput>(Scene.Prefab("Nuevo Rodaje2", "Friends"), "Input");
		Scene.Prefab("FriendButton2", "Label").AddComponent<OnPlayerSelectClick>();
		Scene.On<OnDeletePlayerClick>(Scene.Prefab("jugador2", "Label"), "Fondo/Borrar");
		Menu(3);
		Click(Show);
		Host.RunFrame();
		ISFSObject list = new SFSObject();
		list.PutUtfStringArray("friendsnames", new[] { "Juan", "Ana", "Tatiana", "Mariana", "Anabel", "Susana" });
		list.PutIntArray("friendsids", new[] { 2, 3, Me, 4, 5, 8 });
		// at most four matches, yourself left out, then the players already on the board left out
		Assert.Equal(new[] { "Ana", "Mariana", "Anabel" }, PickFriend("ana", 1, list));
		Assert.Equal(Me, ServerStandIn.Last("friendlist").GetInt("usuario"));
		Assert.Equal(new[] { "Juan", "Ana" }, PickFriend("an", 0));
		Assert.Equal(new[] { "Ana" }, PickFriend("a", 0));
		Transform board = GameObject.Find(Friends + "/Jugadores").transform;
		Assert.Equal(new[] { 4, 2, 3 }, Enumerable.Range(0, 3).Select(i => board.GetChild(i).GetComponent<Player>().GetId()));
		// removing the first packs the others into the first places
		Click(board.GetChild(0).Find("Fondo/Borrar"));
		Host.RunFrame();
		Assert.Equal(new[] { "Juan", "Ana" }, Enumerable.Range(0, board.childCount).Select(i => Scene.Text(board.GetChild(i), "Label")));
		// After the removal the two remaining players sit at x -460 and x 20, both at y 100.
		Assert.Equal(new[] { new Vector3(-460, 100, 0), new Vector3(20, 100, 0) }, new[] { board.GetChild(0).localPosition, board.GetChild(1).localPosition });
	}

	[Theory]
	[InlineData(true, "game")]
	[InlineData(false, "waitingroom")]
	public void OpeningAClapperboardLoadsItsPlayers(bool ready, string level)
	{
		Menu(3);
		// Claqueta1 of page 003 is game 2: turn 3, round 3 of 5, the values expected on Player's
		// Game.
		Click(Clap(3, 1));
		// 1.6 units are expected to be enough for the click to set the game up and send
		// loadplayers.
		Host.Run(1.6f);
		Game game = GameObject.Find("Player").GetComponent<Game>();
		Assert.Equal(new[] { 2, 3, 3, 5 }, new[] { game.GetId(), game.GetTurn(), game.GetRound(), game.GetMaxRound() });
		Assert.Equal(2, ServerStandIn.Last("loadplayers").GetInt("partida"));
		ISFSObject answer = new SFSObject();
		answer.PutBool("ready", ready);
		answer.PutIntArray("idsjugadores", new[] { Me, 3 });
		Scene.Answer("loadplayers", answer);
		Assert.Equal(level, Application.loadedLevelName);
		// Only two ids are answered, so the third player slot reads 0.
		if (ready) Assert.Equal(new[] { Me, 3, 0 }, new[] { game.getPlayerId(1), game.getPlayerId(2), game.getPlayerId(3) });
	}
}
