// Job 17: the board view (CameraMove's drag, pinch and double tap; OnTilesContainersClick).
using UnityEngine;
using Xunit;

public class BoardViewTests : HostTest
{
	const string Panel = "UI Fichas/Camera/Anchor/Panel/";

	static Transform Board()
	{
		GameScene.Open(GameScene.Me);
		return GameObject.Find(Constants.TABLERO).transform;
	}

	static void Pinch(int times, float delta) { for (int i = 0; i < times; i++) FingerGestures.RaisePinchMove(Vector2.zero, Vector2.zero, delta); }

	[Fact]
	public void TheBoardFollowsADragAPinchWithinItsScalesAndADoubleTapBackToTheCentre()
	{
		Transform board = Board();
		// A drag of (10, 5) at y 900, above the hand, is expected to move the board by twice its
		// delta, to (20, 10, 0).
		FingerGestures.RaiseDragMove(new Vector2(700, 900), new Vector2(10, 5));
		Assert.Equal(new Vector3(20, 10, 0), board.localPosition);
		// Twelve pinches out and fourteen in are expected to stop on the scale limits of 3 and
		// 0.5, so pinches past a limit change nothing more.
		Pinch(12, 1f);
		Assert.Equal(3f, board.localScale.x, 3);
		Pinch(14, -1f);
		Assert.Equal(0.5f, board.localScale.y, 3);
		// The double tap is expected to return the board to the origin, undoing the earlier drag.
		FingerGestures.RaiseDoubleTap(new Vector2(700, 900));
		Assert.Equal(Vector3.zero, board.localPosition);
	}

	// starting on the hand (below 650), with the history open, while a tile is dragged
	[Theory]
	[InlineData(600f, false, false, false, true, false)]
	[InlineData(900f, true, false, false, false, false)]
	[InlineData(900f, false, true, false, true, true)]
	public void GesturesThatLeaveTheBoard(float y, bool history, bool tileDragged, bool moves, bool scales, bool centres)
	{
		Transform board = Board();
		// Build leaves the large history inactive, so only the row that asks for it turns it on.
		GameObject.Find("Display").transform.Find("Large").gameObject.SetActive(history);
		board.GetComponent<CameraMove>().SetBeingDragged(tileDragged);
		// Starting at (1, 1, 1) lets the checks read any drag as x leaving 1 and a double tap as
		// the position becoming exactly zero.
		board.localPosition = Vector3.one;
		FingerGestures.RaiseDragMove(new Vector2(700, y), new Vector2(1, 1));
		Pinch(1, 1f);
		// The scale check counts any change from 1. On the hand only the pinch acts; with the
		// history open nothing acts; while a tile is dragged the drag is ignored but the pinch and
		// the double tap still act.
		Assert.Equal(new[] { moves, scales }, new[] { board.localPosition.x != 1, board.localScale.x != 1 });
		FingerGestures.RaiseDoubleTap(new Vector2(700, y));
		Assert.Equal(centres, board.localPosition == Vector3.zero);
	}

	[Fact]
	public void TheHandFoldsAndUnfolds()
	{
		Board();
		Transform bar = Scene.Path(Panel + "TilesContainer").transform, tiles = GameObject.Find(Panel + "Tiles").transform;
		// A 120-high bar makes the fold's halving show as 60 and the unfold as 120 again.
		bar.localScale = new Vector3(1500, 120, 1);
		GameObject fold = Scene.Add<OnTilesContainersClick>(Panel + "Pliegue").gameObject;
		// One frame lets the fold script start before the clicks.
		Host.RunFrame();
		Camera camera = GameObject.Find("UI Board/Camera").GetComponent<Camera>();
		fold.SendMessage("OnClick");
		// The first click is expected to hide the tiles, set the bar to 60 high and the board
		// camera's rect y to 0.07; the second shows the tiles and sets 120 and 0.14.
		Assert.Equal(new object[] { false, 60f, 0.07f }, new object[] { tiles.gameObject.activeSelf, bar.localScale.y, camera.rect.y });
		fold.SendMessage("OnClick");
		Assert.Equal(new object[] { true, 120f, 0.14f }, new object[] { tiles.gameObject.activeSelf, bar.localScale.y, camera.rect.y });
	}

	// 12 tiles of 161 on a 1536-wide, 2048-high screen: 484 to scroll
	[Fact]
	public void TheHandsSliderScrollsTheTilesAndFollowsThem()
	{
		UIPanel panel = Scene.Add<UIPanel>("UI Fichas/Camera/Anchor/Panel");
		Transform tiles = Scene.Path(Panel + "Tiles").transform;
		// Twelve empty children under Tiles give the scroll its count of tiles.
		for (int i = 0; i < 12; i++) new GameObject("pos").transform.parent = tiles;
		ScrollFichas scroll = Scene.Add<ScrollFichas>(Panel + "Posicionador_scroll");
		UISlider slider = Scene.Add<UISlider>(Panel + "Posicionador_scroll/Slider");
		// The slider is wired by hand so that setting sliderValue reaches the scroll script.
		slider.onValueChange += scroll.OnSliderChange;
		Host.RunFrame();
		Assert.True(panel.widgetsAreStatic);
		slider.sliderValue = 0.5f;
		// 0.5 puts the tiles at -242 and makes the panel's widgets non-static; both checks fit x =
		// -(1 - value) × 484.
		Assert.Equal(new object[] { -242f, false }, new object[] { tiles.localPosition.x, panel.widgetsAreStatic });
		tiles.localPosition = new Vector3(-121, 0, 0);
		Host.RunFrame();
		// By the same rule, tiles moved by hand to -121 give back 0.75 on the next frame.
		Assert.Equal(0.75f, slider.sliderValue);
	}

	[Fact]
	public void TheOpenIconIsPlacedByItsTileShownOnlyOffTheCentreAndDrawn()
	{
		OpenIconPositioner positioner = Scene.Add<OpenIconPositioner>("Abierta");
		GameObject icon = Scene.Add<UISprite>("Abierta/Icono").gameObject;
		positioner.HideIcon();
		positioner.ShowIcon();
		// Showing before any position was set leaves the icon hidden.
		Assert.False(icon.activeSelf);
		UIAnchor tile = Scene.Add<UIAnchor>("Ficha");
		tile.relativeOffset = new Vector2(0.25f, -0.5f);
		tile.transform.localPosition = new Vector3(0, 0, -3);
		// The tile's anchor offset (0.25, -0.5) and depth -3 with an angle of π/2 are expected to
		// place the positioner at (256, -392, -3), with the tile's z.
		positioner.SetIconPosition(tile.gameObject, Mathf.PI / 2);
		positioner.ShowIcon();
		// Icon 5 sets both the sprite name and the scale checked below.
		positioner.setIcon(5);
		Assert.Equal(new object[] { new Vector3(256, -392, -3), true, "ico_kungfu", new Vector3(94, 152, 1) },
			new object[] { positioner.transform.localPosition, icon.activeSelf, icon.GetComponent<UISprite>().spriteName, icon.transform.localScale });
	}

	[Theory]
	[InlineData(DimensionCopier.MaintainDimension.MaintainYScale, 3f)]
	[InlineData(DimensionCopier.MaintainDimension.MaintainXScale, 2f)]
	public void TheCopierKeepsOneScaleDimension(DimensionCopier.MaintainDimension kept, float side)
	{
		DimensionCopier copier = Scene.Add<DimensionCopier>("Marco");
		copier.dimensionToMaintain = kept;
		copier.transform.localScale = new Vector3(2, 3, 4);
		Host.RunFrame();
		// The kept axis's value is copied to the other one, so (2, 3, 4) becomes (3, 3, 4) or (2,
		// 2, 4); z stays 4.
		Assert.Equal(new Vector3(side, side, 4), copier.transform.localScale);
	}

	// a cycle of 100 frames a second: from white down to 64/256 at its half
	[Fact]
	public void TheTilesLightFadesToItsMinimumUntilApagar()
	{
		UISprite sprite = Scene.Add<UISprite>("Cuadritos");
		EncenderCuadraditosFicha light = Scene.On<EncenderCuadraditosFicha>(sprite.gameObject);
		light.Encender();
		Host.RunFrame(0.1f);
		// While lit the alpha is 0.9; the grey of 0.85 after 0.1 s fits a linear fall of 0.75 over
		// half a second, 1 - 0.75 × 0.2.
		Assert.Equal(new Color(0.85f, 0.85f, 0.85f, 0.9f), sprite.color);
		Host.RunFrame(0.4f);
		// At 0.5 s in all the colour sits at its floor of 0.25.
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.9f), sprite.color);
		light.Apagar();
		Host.RunFrame(0.1f);
		// Apagar restores full white, alpha included, within 0.1 s.
		Assert.Equal(Color.white, sprite.color);
	}

	// its speed is random: it leaves the centre (768) and turns at 450 from the sides and 574 up or down
	[Fact]
	public void TheSpotlightMovesAndStaysWithinItsLimits()
	{
		Transform spot = Scene.Add<MovmntFoco>("Foco").transform;
		Host.RunFrame();
		// After a single frame the spotlight must already have left its start.
		Assert.NotEqual(new Vector3(768, 0, -2), spot.localPosition);
		for (int i = 0; i < 1800; i++)
		{
			Host.RunFrame();
			Vector3 p = spot.localPosition;
			// The bounds leave 40 units of slack past the turning points, 410 to 1126 in x and 614
			// in y, for the step taken before a turn; z must stay -2 on every frame.
			Assert.True(p.x > 410 && p.x < 1126 && Mathf.Abs(p.y) < 614 && p.z == -2, p.ToString());
		}
	}
}
