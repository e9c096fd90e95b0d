// Job 15: leaving or giving up a game; the pop-up's types (PopUpConfiguration, DismissAlert).
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static GameScene;

public class LeaveTests : HostTest
{
	const string Top = "UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_superior/Button";

	// your hand, the pass button showing or not; clicks a top button, returns the pop-up's OK button
	static GameObject Click<B>(bool pass) where B : Component
	{
		GameScene.Open(Me);
		PushLoadOld(LoadOld(45, new[] { T(1, 8) }, new[] { 0f }, new[] { Me }, new[] { 8 }, new[] { false }));
		// Which button set shows is set here, after loading, so that it holds when the top button
		// is clicked.
		GameObject.Find(Buttons).GetComponent<ButtonManager>().ChangeButton(pass ? 0 : 3);
		B button = Scene.Add<B>(Top);
		Scene.Add<UILabel>(Top + "/Label");
		// Only the back button takes a destination; userMenu is the level checked after leaving.
		if (button is OnBackClick) (button as OnBackClick).destination = "userMenu";
		Host.RunFrame();
		// The hand tile must exist before the click so that its removal can be checked.
		Assert.NotNull(GameObject.Find("Tiles/pos0"));
		button.SendMessage("OnClick");
		// Null when the click raised no pop-up.
		return GameObject.Find("PopUpMessage(Clone)/ButtonOk");
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BackGivesTheTilesBackAndLeavesAskingAndPassingFirstWhilePassShows(bool pass)
	{
		GameObject ok = Click<OnBackClick>(pass);
		// With pass showing, leaving asks first; otherwise no pop-up text is found and the tiles
		// go back at once.
		Assert.Equal(pass ? "If you leave now you will pass your turn. Leave anyway?" : null, Scene.PopUpText(Notices));
		if (pass) ok.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Tiles/pos0"));
		// Once confirmed, the savemov requests' tipo values sum to 5; without pass they sum to 0.
		Assert.Equal(pass ? 5 : 0, ServerStandIn.Requests.Where(r => r.Command == "savemov").Sum(r => r.Params.GetInt("tipo")));
		Host.Run(0.2f);
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	[Fact]
	public void GiveUpAsksThenSendsGiveupAndTheAnswerLeaves()
	{
		// Give up always asks; the click on the returned OK confirms.
		Click<OnGiveUpClick>(false).SendMessage("OnClick");
		Assert.Equal("Do you really want to give up this game?", Scene.PopUpText(Notices));
		Host.Run(0.2f);
		ISFSObject s = ServerStandIn.Last("giveup");
		Assert.Equal(new object[] { Me, GameId, "A player gave up" }, new object[] { s.GetInt("player"), s.GetInt("game"), s.GetUtfString("subtitle") });
		Assert.Null(GameObject.Find("Tiles/pos0"));
		// A giveup answer with resp 1 loads userMenu at once.
		Scene.Answer("giveup", Scene.Sfs("resp", 1));
		Assert.Equal("userMenu", Application.loadedLevelName);
	}

	// the parts shown, the OK button's script; 0 and 3 go away by themselves, 1 by OK
	[Theory]
	[InlineData(0, true, false, false, false, null)]
	[InlineData(1, true, false, true, false, "DismissAlert")]
	[InlineData(2, false, true, true, false, "OnOkeyOptionClick")]
	[InlineData(3, true, false, false, true, null)]
	[InlineData(4, false, true, true, false, "OnOkeyBackClick")]
	public void ThePopUpTypes(int type, bool espon, bool dismiss, bool ok, bool title, string okScript)
	{
		GameScene.Open(Me);
		GameObject info = GameObject.Find(ResultsTests.Info);
		// The info panel is hidden first so the last check shows which type turns it back on.
		info.SetActive(false);
		Transform popUp = NGUITools.AddChild(GameObject.Find(Notices), (GameObject)Resources.Load("PopUpMessage")).transform;
		popUp.GetComponent<PopUpConfiguration>().ShowPopUp(type, "Hi", string.Empty);
		Host.Run(1.2f);
		Assert.Equal(new[] { espon, dismiss, ok, title }, new[] { "Bajo/Espon", "ButtonDismiss", "ButtonOk", "Titulo" }.Select(p => popUp.Find(p).gameObject.activeSelf));
		// GetComponent by name with "-" finds nothing, so rows with no OK script expect null.
		Assert.Equal(okScript != null, popUp.Find("ButtonOk").GetComponent(okScript ?? "-") != null);
		if (type == 1) popUp.Find("ButtonOk").SendMessage("OnClick");
		// After 4 s more, the check expects every type but 2 and 4 to be gone; a destroyed
		// transform compares equal to null in Unity.
		Host.Run(4f);
		Assert.Equal(type != 2 && type != 4, popUp == null);
		// Only type 1, closed by OK, shows the info panel again.
		Assert.Equal(type == 1, info.activeSelf);
	}
}
