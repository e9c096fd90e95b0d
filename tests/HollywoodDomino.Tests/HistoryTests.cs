// Job 14: the move history (OnHistorialClick, LoadRoundHistorial, OnHistorialCloseClick).
using UnityEngine;
using Xunit;
using static ResultsTests;

public class HistoryTests : HostTest
{
	const string Large = "Display/Large/";

	// round 2's entries "name;type(value)[tiles]", this round's from `first`; the small panel's arrow clicked
	static Transform Open(int first, params string[] entries)
	{
		GameScene.Open(GameScene.Me);
		// Each history line carries a background, a text, a tiles label and an icon label.
		GameObject line = Scene.Prefab("InfoElement", "fondo", "Texto");
		Scene.On<UILabel>(line, "Tiles");
		Scene.On<UILabel>(line, "Icono");
		GameObject large = GameObject.Find("Display").transform.Find("Large").gameObject;
		Scene.On<OnHistorialLoad>(large);
		Scene.On<UILabel>(large, "Cabeceras/Label");
		Scene.On<OnHistorialCloseClick>(large, "Botones/Cerrar");
		Scene.On<UILabel>(large, "Botones/Cerrar/Label");
		Scene.On<LoadRoundHistorial>(large, "Botones/Anterior");
		Scene.Child(large, "Datos/Info");
		Game game = GameObject.Find("Main").GetComponent<Game>();
		// Round 2 gives Anterior an earlier round to show; display entries from index first on
		// belong to this round.
		game.SetRound(2);
		game.SetWholeDisplay(entries);
		game.setRoundFirstDisplay(first);
		GameObject.Find("Display/Small/flecha").SendMessage("OnClick");
		Host.RunFrame();
		return GameObject.Find(Large + "Datos/Info").transform;
	}

	[Fact]
	public void TheArrowListsThisRoundAnteriorEarlierRoundsCloseHidesThem()
	{
		// With first = 1 only entries 1 and 2 are listed; move types 2 and 3 read as a draw and a
		// pass.
		Transform info = Open(1, "Ana;1(12)[6]", "Bob;2(0)[7]", "Ana;3(0)[5]");
		Assert.Equal(new[] { "Round 2", "Bob drew a tile", "Ana passed" }, new[] { Scene.Text(info.parent.parent, "Cabeceras/Label"), Scene.Text(info.GetChild(0), "Texto"), Scene.Text(info.GetChild(1), "Texto") });
		Assert.Equal(485, info.GetChild(1).localPosition.y);
		Host.Run(1f);
		// A second after opening, the small panel is inactive, so Find no longer returns it.
		Assert.Null(GameObject.Find("Display/Small"));
		GameObject.Find(Large + "Botones/Anterior").SendMessage("OnClick");
		Host.RunFrame();
		// Anterior lists the one earlier entry; its tile 12 is T(1, 3), hence 1|3.
		Assert.Equal(new[] { "1", "Ana played 1|3", "∆" }, new[] { info.childCount + "", Scene.Text(info.GetChild(0), "Texto"), Scene.Text(info.GetChild(0), "Icono") });
		GameObject.Find(Large + "Botones/Cerrar").SendMessage("OnClick");
		Host.Run(1f);
		// Close hides the large panel and brings the small one back.
		Assert.Null(GameObject.Find(Large));
		Assert.NotNull(GameObject.Find("Display/Small"));
	}

	[Theory]
	[InlineData("Ana;1(17)[6]", "Ana played 1|8", "RT.6", "")]
	[InlineData("Ana;1(48)[5]", "Ana played Block B.", "RT.5", "")]
	[InlineData("Ana;1(47)[5]", "Ana played D. Stunt", "RT.5", "")]
	[InlineData("Ana;6(0)[1]", "Last take called by Ana", "RT.1", "∆")]
	[InlineData("Ana;7(0)[0]", "Ana gave up", "RT.0", "Ω")]
	[InlineData("Bartholomew Bob;4(0)[12]", "Bartholomew... stole a tile", "RT.12", "")]
	public void AnEntryShowsItsPlayerMoveTileAndTilesLeft(string entry, string text, string tiles, string icon)
	{
		// With first = 0 the single entry is this round's first line. Tile numbers above 45 (47
		// and 48) read as specials, and the long name is cut with "...".
		Transform line = Open(0, entry).GetChild(0);
		Assert.Equal(new[] { text, tiles, icon }, new[] { Scene.Text(line, "Texto"), Scene.Text(line, "Tiles"), Scene.Text(line, "Icono") });
		// Only the row with the Ω icon turns its tiles label red.
		Assert.Equal(icon == "Ω", line.Find("Tiles").GetComponent<UILabel>().color == Color.red);
	}

	// 60 a line, 1000 shown: the slider scrolls the overflow; a grown history goes back to its top
	[Fact]
	public void TheSliderScrollsTheOverflowAndAGrownHistoryGoesBackToTheTop()
	{
		Transform info = Scene.Path(Large + "Datos/Info").transform;
		// Ten lines of 60 fill 600 of the 1000 shown, so there is nothing to scroll and 0.5 leaves
		// y at 0.
		for (int i = 0; i < 10; i++) new GameObject("l").transform.parent = info;
		ScrollHistorial scroll = Scene.Add<ScrollHistorial>(Large + "Scroll");
		scroll.panelHistorial = info;
		UISlider slider = Scene.Add<UISlider>(Large + "Scroll/Slider");
		slider.onValueChange += scroll.OnSliderChange;
		Host.RunFrame();
		slider.sliderValue = 0.5f;
		Assert.Equal(0f, info.localPosition.y);
		for (int i = 0; i < 10; i++) new GameObject("l").transform.parent = info;
		Host.RunFrame();
		// Twenty lines overflow by 200, and the next frame puts the list at 200.
		Assert.Equal(200f, info.localPosition.y);
		slider.sliderValue = 0.25f;
		// 0.25 gives 150, which fits y = (1 - value) × 200.
		Assert.Equal(150f, info.localPosition.y);
	}
}
