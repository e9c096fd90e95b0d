// Job 1: the start, from SmartFoxConnection.Start and InitializeGame.Start on the intro scene.
using Sfs2X;
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
	InitializeGame BuildIntro()
	{
		Scene.PopUpPrefab();
		Scene.Add<UIPanel>("UI Intro/Camera/Anchor");
		Scene.Path("UI Intro/Camera/Anchor/PrefabVentanaNotificacion");
		InitializeGame curtain = Scene.Add<InitializeGame>("Cortina_dcha");
		Scene.Add<Game>("Player");
		Scene.Add<PlayerInfo>("Player");
		Scene.Add<SmartFoxConnection>("SFSConnection").init = curtain;
		return curtain;
	}

	[Fact]
	public void WithNothingStoredTheGameConnectsLogsInAndLoadsSignin()
	{
		BuildIntro();
		Host.Run(10f);
		Assert.Equal("signin", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SFSConnection"));
		Assert.NotNull(GameObject.Find("Player"));
	}
}
