// Job 1: the start, from SmartFoxConnection.Start and InitializeGame.Start on the intro scene.
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
	/// <summary>
	/// Builds the intro scene by hand. It adds the pop-up prefab and the notification window under
	/// the UI anchor, puts InitializeGame on "Cortina_dcha", and puts Game and PlayerInfo on
	/// "Player". It returns the curtain; the tests then run the host so the Start methods fire.
	/// </summary>
	InitializeGame BuildIntro()
	{
		Scene.PopUpPrefab();
		Scene.Add<UIPanel>("UI Intro/Camera/Anchor");
		Scene.Path("UI Intro/Camera/Anchor/PrefabVentanaNotificacion");
		InitializeGame curtain = Scene.Add<InitializeGame>("Cortina_dcha");
		Scene.Add<Game>("Player");
		Scene.Add<PlayerInfo>("Player");
		// The connection's init field is set to the same InitializeGame that BuildIntro returns,
		// before any frame runs.
		Scene.Add<SmartFoxConnection>("SFSConnection").init = curtain;
		return curtain;
	}

	[Fact]
	public void WithNothingStoredTheGameConnectsLogsInAndLoadsSignin()
	{
		BuildIntro();
		// With no playId stored, ten host units are expected to be enough to connect, log in and
		// load signin, leaving the connection and player objects in the scene.
		Host.Run(10f);
		Assert.Equal("signin", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SFSConnection"));
		Assert.NotNull(GameObject.Find("Player"));
	}

	const string Notice = "UI Intro/Camera/Anchor/PrefabVentanaNotificacion";

	// the sign-in that the answer checkpass stores, for the player 42 on a device
	static void StorePlayer(string device)
	{
		// The id 42 and push id "reg-42" are the values the reassign test later expects back as
		// idUsuario and pushnot.
		PlayerPrefs.SetInt("playId", 42);
		PlayerPrefs.SetString("pushId", "reg-42");
		// A null device leaves deviceIdentifier unset, which is one of the two ways the theory
		// below makes the stored identifier not match this device.
		if (device != null)
			PlayerPrefs.SetString("deviceIdentifier", MD5Test.Md5Sum(42 + device + "DEVICE_ID_SALT_PLACEHOLDER"));
	}

	[Fact]
	public void AStoredPlayerIsReassignedAndLoadsUserMenu()
	{
		StorePlayer(SystemInfo.deviceUniqueIdentifier);
		BuildIntro();
		Host.Run(10f);
		// ServerStandIn.Last gives the last "reassign" request sent; the dropped-player test
		// expects it to be null when none was sent.
		ISFSObject reassign = ServerStandIn.Last("reassign");
		Assert.Equal(42, reassign.GetInt("idUsuario"));
		Assert.Equal("reg-42", reassign.GetUtfString("pushnot"));
		Assert.Equal(0, reassign.GetInt("pushdev"));
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("another device")]
	public void AStoredPlayerWithoutThisDevicesIdentifierIsDroppedAndLoadsSignin(string device)
	{
		StorePlayer(device);
		BuildIntro();
		Host.Run(10f);
		Assert.False(PlayerPrefs.HasKey("playId"));
		Assert.Null(ServerStandIn.Last("reassign"));
		Assert.Equal("signin", Application.loadedLevelName);
	}

	[Fact]
	public void WithTheServerDownTheWarningShowsAndTheLevelLoadsOnceItIsUp()
	{
		// With the server down, 8.5 units are expected to show HD_WARN_CON_ERROR, and 20 more
		// still load no level. Once the server is up, signin loads within 9.
		ServerStandIn.Up = false;
		BuildIntro();
		Host.Run(8.5f);
		Assert.Equal(Language.Get("HD_WARN_CON_ERROR"), Scene.PopUpText(Notice));
		Host.Run(20f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		ServerStandIn.Up = true;
		Host.Run(9f);
		Assert.Equal("signin", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutInternetTheWarningShowsAndNoLevelLoads()
	{
		// Without internet the HD_WARN_INT warning shows and the level name stays empty even after
		// 20 units.
		Application.internetReachability = NetworkReachability.NotReachable;
		BuildIntro();
		Host.Run(20f);
		Assert.Equal(Language.Get("HD_WARN_INT"), Scene.PopUpText(Notice));
		Assert.Equal(string.Empty, Application.loadedLevelName);
	}

	[Fact]
	public void ALostConnectionIsMadeAgainOnceTheServerIsUp()
	{
		SmartFoxConnection connection = Scene.Connect();
		ServerStandIn.Up = false;
		ServerStandIn.DropConnection();
		// With the server still down, the dropped connection stays closed after 12 units; once the
		// server is up it is connected again within 5.1.
		Host.Run(12f);
		Assert.False(connection.getSmartFox().IsConnected);
		ServerStandIn.Up = true;
		Host.Run(5.1f);
		Assert.True(connection.getSmartFox().IsConnected);
	}

	[Fact]
	public void IntroductionReturnConnectsAgainAndLoadsSignin()
	{
		SmartFoxConnection connection = Scene.Connect();
		ServerStandIn.Up = false;
		ServerStandIn.DropConnection();
		// Two frames let the drop be handled while the server is still down, before it comes back
		// and the introduction_return scene is loaded.
		Host.RunFrame();
		Host.RunFrame();
		ServerStandIn.Up = true;
		Scene.Load("introduction_return", () => {
			Scene.Add<InitializeGame>("Cortina_dcha");
			Scene.Add<ReconnectAfterLogout>("Reconnect");
		});
		// One frame after that scene loads is expected to be enough to reconnect; signin then
		// follows within 10 units.
		Host.RunFrame();
		Assert.True(connection.getSmartFox().IsConnected);
		Host.Run(10f);
		Assert.Equal("signin", Application.loadedLevelName);
	}
}
