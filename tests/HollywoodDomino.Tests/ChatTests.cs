// Job 16: the chat (OnChatClick; the `chat` scene's OnChatLoad: `loadmessages`, `savemessage`, `reload` type 5).
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static GameScene;

public class ChatTests : HostTest
{
	const string Chat = "UI Chat/Camera/Anchor/Panel/Chat/Posicionador/";

	/// <summary>
	/// Builds what the chat button loads: right and left bubble prefabs with a label and a back,
	/// the frame scaled 1300 by 1000, the container for the texts and the input carrying
	/// OnChatLoad.
	/// </summary>
	static void Build()
	{
		Scene.Prefab("FraseDerecha", "Offset/Posicionador/Texto/Label", "Offset/Back").AddComponent<UIAnchor>();
		Scene.Prefab("FraseIzquierda", "Offset/Posicionador/Texto/Label", "Offset/Back").AddComponent<UIAnchor>();
		Scene.Add<UISprite>(Chat + "Cuadro Rayas/Sprite (cuadrado_blanco)").transform.localScale = new Vector3(1300, 1000, 1);
		Scene.Path(Chat + "Texts/Position");
		Scene.Add<UIInput>(Chat + "Input");
		Scene.Add<UILabel>(Chat + "Input/Label");
		Scene.Add<OnChatLoad>(Chat + "Input");
	}

	// the i-th message's bubble and text
	static string Said(int i, out Transform bubble)
	{
		// Children keep the order they were added, and the clone's name tells which bubble prefab
		// made it, as in "FraseDerecha(Clone) Hi".
		bubble = GameObject.Find(Chat + "Texts/Position").transform.GetChild(i);
		return bubble.name + " " + Scene.Text(bubble, "Offset/Posicionador/Texto/Label");
	}

	[Fact]
	public void ChatGivesTheTilesBackListsYoursRightOthersLeftAndSavesYours()
	{
		GameScene.Open(Me);
		// One hand tile, T(1, 8) = 17, so the hand's pos0 exists until the chat takes it back.
		PushLoadOld(LoadOld(45, new[] { T(1, 8) }, new[] { 0f }, new[] { Me }, new[] { 8 }, new[] { false }));
		Host.RegisterScene("chat", Build);
		GameObject button = GameObject.Find("ButtonChat");
		Scene.On<UILabel>(button, "Label");
		Scene.On<OnChatClick>(button);
		Host.RunFrame();
		button.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Tiles/pos0"));
		Host.Run(0.2f);
		// After 0.2 s the loadmessages request carries the game's id.
		Assert.Equal(GameId, ServerStandIn.Last("loadmessages").GetInt("game"));
		Scene.Answer("loadmessages", Scene.Sfs("messages", new[] { "Hi", "Hello" }, "ids", new[] { Me, Other }, "usrsNames", new[] { "Ana", "Bob" }));
		Transform mine, theirs;
		// The local player's line uses the right bubble with bare text; another player's uses the
		// left one, prefixed with the sender's name, a colon and a line break.
		Assert.Equal(new[] { "FraseDerecha(Clone) Hi", "FraseIzquierda(Clone) Bob:\nHello" }, new[] { Said(0, out mine), Said(1, out theirs) });
		Assert.Equal(new Vector3(-20, 865, 0), mine.Find("Offset").localPosition);
		Assert.Equal(20, theirs.Find("Offset").localPosition.x);
		// Two drags of -10 move the texts' parent to -40, twice each delta.
		for (int i = 0; i < 2; i++) FingerGestures.RaiseDragMove(Vector2.zero, new Vector2(0, -10));
		Assert.Equal(-40, mine.parent.localPosition.y);

		UIInput input = GameObject.Find(Chat + "Input").GetComponent<UIInput>();
		input.text = "Bye";
		input.Submit();
		ISFSObject sent = ServerStandIn.Last("savemessage");
		// Submitting sends the player, the game and the text, and clears the input.
		Assert.Equal(new object[] { Me, GameId, "Bye", "" }, new object[] { sent.GetInt("player"), sent.GetInt("game"), sent.GetUtfString("text"), input.text });
		foreach (int game in new[] { 99, GameId })
			Scene.Answer("reload", Scene.Sfs("type", 5, "partida", game, "message", "Ciao " + game, "usrname", "Bob"));
		Assert.Equal(new[] { "FraseDerecha(Clone) Bye", "FraseIzquierda(Clone) Bob:\nCiao " + GameId }, new[] { Said(2, out mine), Said(3, out theirs) });
		Assert.Equal(4, mine.parent.childCount);
	}
}
