// Job 8: the waiting room (OnLoadInfo, OnIconClick, OnAnswerClick and the server's answers).
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class WaitingRoomTests : HostTest
{
	const string Estudio = "UI Waiting/Camera/Anchor/Panel/SinConfirmar/Fondo/Nuevo Estudio/";

	static void BuildWaitingRoom()
	{
		// The scene gets OnLoadInfo on the panel, the game and round labels, and three player
		// label and icon pairs. Your icon gets a collider and OnIconClick, and the two answer
		// buttons get colliders. Only Aceptar has accept set to true.
		Scene.Add<OnLoadInfo>("UI Waiting/Camera/Anchor/Panel");
		NewGameScene.Labels(Estudio, "Nombre/Label", "Rodaje Principal/Titulo/Label", "Rodaje Principal/Semanas de rodaje/Marcador/Label");
		for (int i = 1; i <= 3; i++)
		{
			Scene.Add<UILabel>(Estudio + "Mas Rodajes/Jugadores/Jugador" + i + "/Label");
			Scene.Add<UISprite>(Estudio + "Mas Rodajes/Jugadores/Jugador" + i + "/Icono");
		}
		Scene.Add<UISprite>(Estudio + "Mas Rodajes/Tu/Icono/Background");
		Scene.Add<BoxCollider>(Estudio + "Mas Rodajes/Tu/Icono");
		Scene.Add<OnIconClick>(Estudio + "Mas Rodajes/Tu/Icono");
		Scene.Add<BoxCollider>(Estudio + "Confirmar/Aceptar");
		Scene.Add<OnAnswerClick>(Estudio + "Confirmar/Aceptar").accept = true;
		Scene.Add<BoxCollider>(Estudio + "Confirmar/Rechazar");
		Scene.Add<OnAnswerClick>(Estudio + "Confirmar/Rechazar");
	}

	// the player (id 7) opens game 42, which waits for its players
	static void Open()
	{
		Scene.Connect();
		PlayerPrefs.SetInt("playId", 7);
		// The game id 42 is set before the scene loads; the room sends it back as partida.
		GameObject.Find("Player").GetComponent<Game>().SetId(42);
		Scene.Load("waitingroom", BuildWaitingRoom);
		// One frame lets OnLoadInfo start and send loadwaitingroom with the game and player ids.
		Host.RunFrame();
	}

	static SFSObject Room(bool answered)
	{
		// Bob has answered (true) with icon 3, while Carla has not (false) with icon 0. The
		// answered flag sets status, and the room runs 6 rounds.
		SFSObject room = new SFSObject();
		room.PutUtfString("gamename", "Noir");
		room.PutUtfString("playername", "Ana");
		room.PutInt("usericon", 4);
		room.PutBool("status", answered);
		room.PutUtfStringArray("playerlist", new[] { "Bob", "Carla" });
		room.PutBoolArray("playerstatus", new[] { true, false });
		room.PutIntArray("icons", new[] { 3, 0 });
		room.PutInt("rounds", 6);
		return room;
	}

	static string Text(string path) { return GameObject.Find(Estudio + path).GetComponent<UILabel>().text; }

	[Fact]
	public void TheRoomShowsTheGameAndThePlayersAnswersAndAcceptingSendsTheChosenIcon()
	{
		Open();
		ISFSObject asked = ServerStandIn.Last("loadwaitingroom");
		Assert.Equal(new[] { 42, 7 }, new[] { asked.GetInt("partida"), asked.GetInt("player") });
		Scene.Answer("loadwaitingroom", Room(false));
		Assert.Equal(new[] { "Noir", "Ana", "6", "Bob", "Carla" }, new[] { Text("Nombre/Label"), Text("Rodaje Principal/Titulo/Label"),
			Text("Rodaje Principal/Semanas de rodaje/Marcador/Label"), Text("Mas Rodajes/Jugadores/Jugador1/Label"), Text("Mas Rodajes/Jugadores/Jugador2/Label") });
		// Bob's icon 3 is expected to show as ico_corason, and Carla's icon object is expected to
		// be inactive.
		Assert.Equal("ico_corason", GameObject.Find(Estudio + "Mas Rodajes/Jugadores/Jugador1/Icono").GetComponent<UISprite>().spriteName);
		Assert.Null(GameObject.Find(Estudio + "Mas Rodajes/Jugadores/Jugador2/Icono"));

		// One click on your icon before accepting is expected to send icon 2.
		NewGameScene.Click(Estudio + "Mas Rodajes/Tu/Icono");
		NewGameScene.Click(Estudio + "Confirmar/Aceptar");
		ISFSObject sent = ServerStandIn.Last("answerwaitingroom");
		Assert.Equal(new[] { 42, 7, 2 }, new[] { sent.GetInt("partida"), sent.GetInt("player"), sent.GetInt("icon") });
		Assert.True(sent.GetBool("answer"));
		// resp 1 is expected to load userMenu, while resp 0 in the next test keeps the
		// waitingroom.
		Scene.Answer("answerwaitingroom", Resp(1));
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RefusingSendsANoAndAFailedAnswerKeepsTheRoom()
	{
		Open();
		NewGameScene.Click(Estudio + "Confirmar/Rechazar");
		Assert.False(ServerStandIn.Last("answerwaitingroom").GetBool("answer"));
		Scene.Answer("answerwaitingroom", Resp(0));
		Host.RunFrame();
		Assert.Equal("waitingroom", Application.loadedLevelName);
	}

	[Fact]
	public void OnceAnsweredThePlayersIconIsFixedAndTheAnswerButtonsHidden()
	{
		Open();
		Scene.Answer("loadwaitingroom", Room(true));
		// Once status is true, usericon 4 is expected to show as ico_cowboy, the icon's collider
		// is disabled, and the Confirmar buttons are hidden.
		Assert.Equal("ico_cowboy", GameObject.Find(Estudio + "Mas Rodajes/Tu/Icono/Background").GetComponent<UISprite>().spriteName);
		Assert.False(GameObject.Find(Estudio + "Mas Rodajes/Tu/Icono").GetComponent<Collider>().enabled);
		Assert.Null(GameObject.Find(Estudio + "Confirmar"));
	}

	[Theory]
	[InlineData(42, true)]
	[InlineData(43, false)]
	public void AReloadForThisGameAsksForItsPlayersAgain(int game, bool asked)
	{
		Open();
		SFSObject reload = new SFSObject();
		// A reload of type 2 for game 42 is expected to send loadplayers again; for game 43
		// nothing is sent, so Last gives null and both sides are compared as nullable ints.
		reload.PutInt("type", 2);
		reload.PutInt("partida", game);
		Scene.Answer("reload", reload);
		ISFSObject sent = ServerStandIn.Last("loadplayers");
		Assert.Equal(asked ? 42 : (int?)null, sent == null ? (int?)null : sent.GetInt("partida"));
	}

	static SFSObject Resp(int resp)
	{
		SFSObject answer = new SFSObject();
		answer.PutInt("resp", resp);
		return answer;
	}
}
