// Job 7: a new game on the GameSettings scene (public or private game, friends, rounds, icon, OK, NewGameStart).
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

// the host's part for the GameSettings and waiting room tests
public static class NewGameScene
{
	/// <summary>
	/// Root path of the new-game panel; the other paths are built by appending to it, so it keeps
	/// its trailing slash. The slash is trimmed only when the panel itself must be found.
	/// </summary>
	public const string Estudio = "UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/";
	/// <summary>
	/// Holds the four friend slots, Jugador2 to Jugador5; the player's own id goes out as p1, and
	/// the slots fill p2 onwards.
	/// </summary>
	public const string Jugadores = Estudio + "Mas Rodajes/Jugadores/";

	// a click as NGUI's UICamera sends it: from an Update, inside a frame
	class Clicker : MonoBehaviour
	{
		void Update()
		{
			// Unity defers Destroy until after the frame's updates, so the message below is still
			// sent. The component is gone before the next frame, so each Click delivers exactly
			// one OnClick.
			Destroy(this);
			gameObject.SendMessage("OnClick");
		}
	}

	/// <summary>
	/// Runs one frame, so the OnClick arrives inside that frame's Update, as a tap would.
	/// GameObject.Find skips inactive objects, so a path into a hidden panel gives null and the
	/// test fails with a null reference.
	/// </summary>
	public static void Click(string path)
	{
		GameObject.Find(path).AddComponent<Clicker>();
		Host.RunFrame();
	}

	public static void Labels(string root, params string[] paths)
	{
		foreach (string p in paths) Scene.Add<UILabel>(root + p);
	}

	/// <summary>
	/// Registered as the builder of the GameSettings level, so the objects exist when Scene.Load
	/// loads it. The camera is left disabled so the close test can see it turned back on.
	/// </summary>
	public static void BuildGameSettings()
	{
		// Search finds the clone of this prefab under Mas Rodajes and types into its Input.
		Scene.On<UIInput>(Scene.Prefab("Nuevo Rodaje", "Friends"), "Input");
		// Pick clicks the clone of this button to choose the listed friend.
		Scene.Prefab("FriendButton", "Label").AddComponent<OnPlayerClick>();
		Scene.Add<UICamera>("UI GameSettings/Camera").enabled = false;
		string panel = "UI GameSettings/Camera/Anchor/Panel/";
		Labels(panel, "Cabeceras/Label", "Fondo/Elegir/Titulo/Label", "Fondo/Elegir/Tipo/Botones/Publica/Label", "Fondo/Elegir/Tipo/Botones/Privada/Label");
		Scene.Add<OnPublicSelect>(panel + "Fondo/Elegir/Tipo/Botones/Publica");
		Scene.Add<OnPrivateSelect>(panel + "Fondo/Elegir/Tipo/Botones/Privada");
		Labels(Estudio, "Nombre/Label", "Nombre/Input/Label", "Rodaje Principal/Label", "Rodaje Principal/Titulo/Label",
			"Rodaje Principal/Titulo/prod_cuadro/Label", "Rodaje Principal/Semanas de rodaje/Titulo/Label",
			"Rodaje Principal/Genero/Titulo/Label", "Mas Rodajes/Adornos/Label1", "Mas Rodajes/Adornos/Label", "Confirmar/Button/Label");
		Scene.Add<UIInput>(Estudio + "Nombre/Input");
		// The round counter starts at 3; with one click on the up arrow the loadnew test expects
		// maxround 6.
		Scene.Add<UILabel>(Estudio + "Rodaje Principal/Semanas de rodaje/Marcador/Label").text = "3";
		// The up-arrow handler sits on Marcador itself, which is why the tests click Marcador to
		// go up and Abajo to go down.
		Scene.Add<OnFlechaUpClick>(Estudio + "Rodaje Principal/Semanas de rodaje/Marcador");
		Scene.Add<OnFlechaDownClick>(Estudio + "Rodaje Principal/Semanas de rodaje/Abajo");
		Scene.Add<UISprite>(Estudio + "Rodaje Principal/Genero/Icono/Background");
		Scene.Add<OnIconClick>(Estudio + "Rodaje Principal/Genero/Icono");
		for (int i = 2; i <= 5; i++)
		{
			// EmptySlot treats a slot as free while it still carries this component.
			Scene.Add<OnNewPlayerClick>(Jugadores + "Jugador" + i);
			Scene.Add<UILabel>(Jugadores + "Jugador" + i + "/Label");
			// Erase buttons start hidden; after a deletion the test expects one only on the slots
			// still holding a friend.
			Scene.Add<OnPlayerDeleteClick>(Jugadores + "Jugador" + i + "/erase").gameObject.SetActive(false);
		}
		Scene.Add<OnMasRodajesClick>(Estudio + "Mas Rodajes");
		Scene.Add<UIButton>(Estudio + "Confirmar/Button");
		Scene.Add<BoxCollider>(Estudio + "Confirmar/Button");
		Scene.Add<OnOkClick>(Estudio + "Confirmar/Button");
		// The panel starts inactive, and GameObject.Find cannot reach anything under it until the
		// private-game button shows it; that is why the tests that use it open through
		// OpenPrivate.
		GameObject.Find(Estudio.TrimEnd('/')).SetActive(false);
	}

	// the player (id 7) on GameSettings
	public static void Open(string playName = "Ana")
	{
		// The prefs are set before Load, because the level's scripts start only in the frame that
		// Load runs and read the player's id and name there.
		Scene.Connect();
		PlayerPrefs.SetInt("playId", 7);
		PlayerPrefs.SetString("playName", playName);
		Scene.Load("GameSettings", BuildGameSettings);
	}

	// after choosing a private game
	public static void OpenPrivate(string playName = "Ana")
	{
		Open(playName);
		Click("UI GameSettings/Camera/Anchor/Panel/Fondo/Elegir/Tipo/Botones/Privada");
		// Click has already run one frame; this adds one more before the tests look at the shown
		// panel.
		Host.RunFrame();
	}

	public static SFSObject Friends(string[] names, int[] ids)
	{
		// The names and ids go out as two separate arrays; the tests keep them the same length,
		// with each id at the same index as its name.
		SFSObject friends = new SFSObject();
		friends.PutUtfStringArray("friendsnames", names);
		friends.PutIntArray("friendsids", ids);
		return friends;
	}

	// opens the friend search from an empty slot, gets the friend list, types and returns the names listed
	public static string[] Search(string typed, string[] names, int[] ids)
	{
		// The search is opened from the first free slot, then the friendlist answer arrives, and
		// then a name is typed. If all four slots are full, EmptySlot gives null and the click
		// path ends at Jugadores/.
		Click(Jugadores + EmptySlot());
		Scene.Answer("friendlist", Friends(names, ids));
		GameObject.Find(Estudio + "Mas Rodajes/Nuevo Rodaje(Clone)/Input").GetComponent<UIInput>().text = typed;
		Host.RunFrame();
		Host.RunFrame();
		// GetComponentsInChildren skips inactive children by default, so only shown buttons are
		// listed, in hierarchy order.
		return GameObject.Find(Estudio + "Mas Rodajes/Nuevo Rodaje(Clone)/Friends").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
	}

	// picks one friend through the search
	public static void Pick(string name, int id)
	{
		// Typing the full name against a one-entry list leaves only that friend listed, so the
		// single FriendButton clone is that friend.
		Search(name, new[] { name }, new[] { id });
		Click(Estudio + "Mas Rodajes/Nuevo Rodaje(Clone)/Friends/FriendButton(Clone)");
	}

	static string EmptySlot()
	{
		// Slots are checked in order 2 to 5, so friends fill the lowest free slot; null means none
		// is free.
		for (int i = 2; i <= 5; i++)
			if (GameObject.Find(Jugadores + "Jugador" + i).GetComponent<OnNewPlayerClick>() != null) return "Jugador" + i;
		return null;
	}

	public static string Slot(int i)
	{
		// An empty slot reads "", as the slot test asserts.
		return GameObject.Find(Jugadores + "Jugador" + i + "/Label").GetComponent<UILabel>().text;
	}
}

public class NewGameTests : HostTest
{
	const string Estudio = NewGameScene.Estudio;

	/// <summary>
	/// With the round counter clicked once (3 to 6) and the icon clicked once (1 to 2), loadnew
	/// carries p1 7 (the player), p2 12 (the picked friend), 0 for the unused slots, maxround 6 and
	/// icon 2. An untyped name goes out as "default", and a typed space becomes an underscore.
	/// </summary>
	[Theory]
	[InlineData(null, "default")]
	[InlineData("My film", "My_film")]
	public void APrivateGameWithAFriendSendsLoadnewWithItsSettingsAndItsAnswerLoadsUserMenu(string typedName, string sentName)
	{
		NewGameScene.OpenPrivate();
		Game old = GameObject.Find("Player").GetComponent<Game>();
		// These values were set on the Game before picking; the request still sends 0 for p3, so
		// they do not carry over.
		old.SetId(42);
		old.setPlayerId(3, 55);
		NewGameScene.Pick("Bob", 12);
		if (typedName != null) GameObject.Find(Estudio + "Nombre/Input").GetComponent<UIInput>().text = typedName;
		NewGameScene.Click(Estudio + "Rodaje Principal/Semanas de rodaje/Marcador");
		NewGameScene.Click(Estudio + "Rodaje Principal/Genero/Icono");
		NewGameScene.Click(Estudio + "Confirmar/Button");
		// One more frame after the OK click before the request is read.
		Host.RunFrame();

		ISFSObject sent = ServerStandIn.Last("loadnew");
		Assert.NotNull(sent);
		Assert.Equal(new[] { 7, 12, 0, 0 }, new[] { sent.GetInt("p1"), sent.GetInt("p2"), sent.GetInt("p3"), sent.GetInt("p8") });
		Assert.Equal(sentName, sent.GetUtfString("name"));
		Assert.Equal(6, sent.GetInt("maxround"));
		Assert.Equal(2, sent.GetInt("icon"));
		// Answering loadnew moves the player on to the userMenu level.
		Scene.Answer("loadnew", new SFSObject());
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Fact]
	public void APublicGameSendsJoinpublicgameForThePlayer()
	{
		NewGameScene.Open();
		NewGameScene.Click("UI GameSettings/Camera/Anchor/Panel/Fondo/Elegir/Tipo/Botones/Publica");
		// Choosing a public game sends joinpublicgame straight away, carrying the player's id.
		Assert.Equal(7, ServerStandIn.Last("joinpublicgame").GetInt("player"));
	}

	/// <summary>
	/// A 17-character name shows as its first 11 characters followed by "..."; a 3-letter name is
	/// shown unchanged.
	/// </summary>
	[Theory]
	[InlineData("Ana", "Ana")]
	[InlineData("Maximiliano Perez", "Maximiliano...")]
	public void ThePlayersNameIsShownCutAtElevenCharacters(string playName, string shown)
	{
		NewGameScene.OpenPrivate(playName);
		Assert.Equal(shown, GameObject.Find(Estudio + "Rodaje Principal/Titulo/Label").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Typing "A" against six friends lists only ids 6 and 8. Id 3 is already picked and id 7 is
	/// the player. Id 9, whose name also holds an a, is not listed either.
	/// </summary>
	[Fact]
	public void TheSearchListsAtMostFourMatchingFriendsNeitherChosenNorThePlayer()
	{
		NewGameScene.OpenPrivate();
		NewGameScene.Pick("Abel", 3);
		string[] listed = NewGameScene.Search("A", new[] { "Abel", "Bob", "Ana", "Bea", "Carla", "Dora" }, new[] { 3, 4, 7, 6, 8, 9 });
		Assert.Equal(7, ServerStandIn.Last("friendlist").GetInt("usuario"));
		Assert.Equal(new[] { "Bea", "Carla" }, listed);
	}

	/// <summary>
	/// After filling slots 2 to 4 and erasing slot 2, the later friends move up one place. Only the
	/// filled slots keep an erase button. The next pick takes slot 4, so loadnew sends p2 13, p3 14
	/// and p4 15.
	/// </summary>
	[Fact]
	public void FriendsFillTheFirstEmptySlotsAndADeletedOneMovesTheLaterOnesUp()
	{
		NewGameScene.OpenPrivate();
		NewGameScene.Pick("Bob", 12);
		NewGameScene.Pick("Carla", 13);
		NewGameScene.Pick("Dora", 14);
		Assert.Equal(new[] { "Bob", "Carla", "Dora", "" }, new[] { NewGameScene.Slot(2), NewGameScene.Slot(3), NewGameScene.Slot(4), NewGameScene.Slot(5) });

		NewGameScene.Click(NewGameScene.Jugadores + "Jugador2/erase");
		Assert.Equal(new[] { "Carla", "Dora", "" }, new[] { NewGameScene.Slot(2), NewGameScene.Slot(3), NewGameScene.Slot(4) });
		Assert.NotNull(GameObject.Find(NewGameScene.Jugadores + "Jugador3/erase"));
		Assert.Null(GameObject.Find(NewGameScene.Jugadores + "Jugador4/erase"));
		NewGameScene.Pick("Eva", 15);
		NewGameScene.Click(Estudio + "Confirmar/Button");
		Host.RunFrame();
		ISFSObject sent = ServerStandIn.Last("loadnew");
		Assert.Equal(new[] { 13, 14, 15 }, new[] { sent.GetInt("p2"), sent.GetInt("p3"), sent.GetInt("p4") });
	}

	[Fact]
	public void OkDoesNothingUntilASecondPlayerIsChosen()
	{
		NewGameScene.OpenPrivate();
		// With no friend picked, OK sends nothing, even after an extra frame.
		NewGameScene.Click(Estudio + "Confirmar/Button");
		Host.RunFrame();
		Assert.Null(ServerStandIn.Last("loadnew"));
	}

	/// <summary>
	/// Up goes 3, 6, 9 and back to 3; down goes 9, 6, 3 and back to 9.
	/// </summary>
	[Theory]
	[InlineData("Marcador", "3", "6")]
	[InlineData("Marcador", "6", "9")]
	[InlineData("Marcador", "9", "3")]
	[InlineData("Abajo", "9", "6")]
	[InlineData("Abajo", "6", "3")]
	[InlineData("Abajo", "3", "9")]
	public void TheArrowsCycleTheRoundsThreeSixNine(string arrow, string from, string to)
	{
		NewGameScene.OpenPrivate();
		UILabel rounds = GameObject.Find(Estudio + "Rodaje Principal/Semanas de rodaje/Marcador/Label").GetComponent<UILabel>();
		// The label is set directly, so each case starts from its given value.
		rounds.text = from;
		NewGameScene.Click(Estudio + "Rodaje Principal/Semanas de rodaje/" + arrow);
		Assert.Equal(to, rounds.text);
	}

	/// <summary>
	/// One click gives icon 2 with sprite ico_coche; eight clicks give icon 1 with ico_barco, so
	/// the picker wraps around after eight steps.
	/// </summary>
	[Theory]
	[InlineData(1, "ico_coche", 2)]
	[InlineData(8, "ico_barco", 1)]
	public void TheIconPickerCyclesTheEightIcons(int clicks, string sprite, int icon)
	{
		NewGameScene.OpenPrivate();
		for (int i = 0; i < clicks; i++) NewGameScene.Click(Estudio + "Rodaje Principal/Genero/Icono");
		Assert.Equal(sprite, GameObject.Find(Estudio + "Rodaje Principal/Genero/Icono/Background").GetComponent<UISprite>().spriteName);
		Assert.Equal(icon, GameObject.Find(Estudio + "Rodaje Principal/Genero/Icono").GetComponent<OnIconClick>().getIcon());
	}

	[Fact]
	public void CloseRemovesTheInviteFriendsScreenAndGivesBackTheSettingsCamera()
	{
		NewGameScene.OpenPrivate();
		// Scene.Add creates the UI InviteFriends root as it builds this path, so the screen exists
		// only for this test.
		Scene.Add<OnCloseClick>("UI InviteFriends/Camera/Anchor/Cerrar");
		NewGameScene.Click("UI InviteFriends/Camera/Anchor/Cerrar");
		Assert.Null(GameObject.Find("UI InviteFriends"));
		// BuildGameSettings left this camera disabled, so true here means closing the invite
		// screen turned it back on.
		Assert.True(GameObject.Find("UI GameSettings/Camera").GetComponent<UICamera>().enabled);
	}
}
