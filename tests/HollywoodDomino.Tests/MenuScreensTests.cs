// Job 6: the menu screens: new game, profile, settings, close session, refresh, sharing on Facebook and Twitter.
using System.Linq;
using Prime31;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static UserMenuTests;

public class MenuScreensTests : HostTest
{
	const string Menu = "UI UserMenu/Camera/Anchor/Panel/";
	/// <summary>
	/// Boxes and Keys pair by index: checkbox i is saved under key i.
	/// </summary>
	static readonly string[] Boxes = "Notificaciones NotificacionesSonido NotificacionesVibracion NotificacionesLuz Sonido".Split(' ').Select(b => "Checkbox" + b).ToArray(),
		Keys = { "cnfgNotifi", "cnfgNotifiSon", "cnfgNotifiVib", "cnfgNotifiLum", "cnfgSonido" };

	// what the intro leaves, player 7 signed in
	public MenuScreensTests()
	{
		// xUnit makes a new instance for each test, so each one starts connected with player 7
		// saved.
		Scene.Connect();
		PlayerPrefs.SetInt("playId", 7);
		PlayerPrefs.SetInt("FirstTime", 1);
	}

	// a button with the script T, started and clicked
	static void Press<T>(string path) where T : Component
	{
		// The first frame lets the script start before the click; the second lets the click's
		// effects run.
		Scene.Add<T>(path);
		Host.RunFrame();
		GameObject.Find(path).SendMessage("OnClick");
		Host.RunFrame();
	}

	// the perfil scene: the profile's labels and OK button
	static void BuildProfile()
	{
		GameObject perfil = Scene.Path("UI GameSettings/Camera/Anchor/Panel/Perfil");
		Labels(perfil, "Datos/Nombre/Label", "Datos/Puntos/Label", "Datos/Puntos/Titulo", "Ventana/Cabeceras/Label", "Button/Label");
		foreach (string s in new[] { "ganadas", "perdidas", "jugadas" })
			Labels(perfil, "Estadisticas/Partidas " + s + "/Label", "Estadisticas/Partidas " + s + "/Res/Label");
		// The OK button carries OnPerfOkClick and the panel itself OnPerfLoad.
		Scene.On<OnPerfOkClick>(perfil, "Button");
		perfil.AddComponent<OnPerfLoad>();
	}

	// the configuracion scene: the checkboxes and the confirm button
	static void BuildSettings()
	{
		GameObject panel = Scene.Path("UI Configuracion/Camera/Anchor/Panel");
		foreach (string b in Boxes) Labels(Scene.On<UICheckbox>(panel, "Opciones/" + b).gameObject, "Label");
		Labels(panel, "Confirmar/Button/Label", "Ventana/Cabeceras/Label");
		Scene.On<OnSaveConfig>(panel, "Confirmar/Button");
		Scene.On<OnConfigLoad>(panel, "Opciones");
	}

	[Fact]
	public void NewGameGivesPlayerAFreshGameAndLoadsGameSettings()
	{
		// A new game must reset the Player's id, here 42, to 0.
		GameObject.Find("Player").GetComponent<Game>().SetId(42);
		Press<OnNewGameClick>(Menu + "NewProduction");
		Assert.Equal("GameSettings", Application.loadedLevelName);
		Assert.Equal(0, GameObject.Find("Player").GetComponent<Game>().GetId());
	}

	[Fact]
	public void ProfileAsksForThePlayersInfoShowsItAndReturns()
	{
		Host.RegisterScene("perfil", BuildProfile);
		Press<OnPerfilClick>(Menu + "Perfil");
		Host.RunFrame();
		Assert.Equal(7, ServerStandIn.Last("playerinfo").GetInt("player"));
		ISFSObject info = new SFSObject();
		foreach (var (key, value) in new[] { ("puntos", 120), ("primero", 3), ("ultimo", 2), ("jugadas", 9) }) info.PutInt(key, value);
		info.PutUtfString("name", "Kardo");
		Scene.Answer("playerinfo", info);
		Transform perfil = GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Perfil").transform;
		// primero fills won games, ultimo lost ones and jugadas played ones; the points get "
		// pts".
		Assert.Equal(new[] { "Kardo", "120 pts", "3", "2", "9" }, new[] { "Datos/Nombre/Label", "Datos/Puntos/Label",
			"Estadisticas/Partidas ganadas/Res/Label", "Estadisticas/Partidas perdidas/Res/Label", "Estadisticas/Partidas jugadas/Res/Label" }.Select(l => Scene.Text(perfil, l)));
		Click(perfil.Find("Button"));
		Host.RunFrame();
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsShowTheStoredOptionsAndSaveTheCheckboxes()
	{
		// Keys 0, 2 and 4 stored as 1 check boxes 0, 2 and 4 only.
		foreach (int k in new[] { 0, 2, 4 }) PlayerPrefs.SetInt(Keys[k], 1);
		Host.RegisterScene("configuracion", BuildSettings);
		Press<OnConfigurationClick>(Menu + "Configuracion");
		Host.RunFrame();
		Transform options = GameObject.Find("UI Configuracion/Camera/Anchor/Panel/Opciones").transform;
		Assert.Equal(new[] { true, false, true, false, true }, Boxes.Select(b => options.Find(b).GetComponent<UICheckbox>().isChecked));
		// Clicking boxes 3 and 4 toggles them, so saving gives 1, 0, 1, 1, 0.
		foreach (int k in new[] { 3, 4 }) Click(options.Find(Boxes[k]));
		Click(options.parent.Find("Confirmar/Button"));
		Host.RunFrame();
		Assert.Equal(new[] { 1, 0, 1, 1, 0 }, Keys.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CloseSessionTellsTheServerForgetsThePlayerAndReturnsToTheIntro()
	{
		Press<OnCloseSession>("UI Configuracion/Camera/Anchor/Panel/Cerrar");
		Assert.Equal(7, ServerStandIn.Last("closesession").GetInt("usuario"));
		// Closing the session must remove the saved player id.
		Assert.False(PlayerPrefs.HasKey("playId"));
		Assert.Equal("introduction_return", Application.loadedLevelName);
	}

	[Fact]
	public void RefreshReloadsUserMenuWhichAsksForTheGamesAgain()
	{
		Host.RegisterScene("userMenu", BuildUserMenu);
		Press<OnMenuActualizarClick>(Menu + "Actualizar");
		Host.RunFrame();
		// Reloading userMenu sends loadgames for player 7.
		Assert.Equal(7, ServerStandIn.Last("loadgames").GetInt("usuario"));
	}

	// Facebook and Twitter refuse by default; with an account the screenshot is posted with the game's message
	[Theory]
	[InlineData(false, false)]
	[InlineData(false, true)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void SharingPostsTheScreenshotOnlyWithAnAccount(bool twitter, bool account)
	{
		// Only the network under test gets an account, and only in the account rows; the other
		// stays null.
		StandIn.TwitterUser = twitter && account ? "kardo" : null;
		StandIn.FacebookEmail = !twitter && account ? "kardo@example.com" : null;
		if (twitter) Press<OnTwitterIconClick>(Menu + "Twitter"); else Press<OnFacebookIconClick>(Menu + "Facebook");
		// Posts are counted only after 3.5 s.
		Host.Run(3.5f);
		var posts = twitter ? StandIn.TwitterStatusUpdates : StandIn.FacebookPosts;
		// One post with an account, none without.
		Assert.Equal(account ? 1 : 0, posts.Count);
		// Every post carries the localised string under the key shown.
		Assert.All(posts, post => Assert.Equal(Language.Get("HD_FACE_IMAG"), post.Message));
		// The player's loading flag must be off again in every row, posted or not.
		Assert.False(GameObject.Find("Player").GetComponent<PlayerInfo>().GetIsLoading());
	}
}
