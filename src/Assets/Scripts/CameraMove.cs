/*
 * Pans, zooms and recenters this transform from FingerGestures drag, pinch and double-tap events
 * while the large object is hidden; Start registers the handlers, OnDestroy removes them, and
 * SetBeingDragged lets other code block panning.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	private float newPos;
	private Transform panelFichas;
	private float maxScale = 3.0f;
	private float minScale = 0.5f;
	private float tilesXSize = 161f;
	private float initialTileSize = 121f;
	private float tilesContainerHeight = 650f;
	private float PanelInferiorHeight = 215;
	private bool isSwipe = true;

	private bool beingDragged;
	private float rescaleProportion;
	public GameObject large;
	private float screenProportion;

	// Use this for initialization
	void Start () {
		FingerGestures.OnDragMove  +=   new FingerGestures.DragMoveEventHandler(MyOnDragMove);
		FingerGestures.OnPinchMove +=   new FingerGestures.PinchMoveEventHandler(MyOnPinchMove);
		FingerGestures.OnDoubleTap +=   new FingerGestures.TapEventHandler(MyDoubleTap);
		rescaleProportion=2048.0f/Screen.height;
		screenProportion=(float)Screen.height/(float)Screen.width;

		panelFichas = GameObject.Find("UI Fichas/Camera/Anchor/Panel").transform.FindChild("Tiles");
	}
	
	void MyOnDragMove(Vector2 startPos, Vector2 delta) {
		// Only touches starting above the tile strip count: 650 is on a 2048-pixel-tall reference,
		// so on a 1024-pixel screen the cutoff is y > 325.
		if (!large.activeSelf && startPos.y>tilesContainerHeight*(Screen.height/2048.0f) && !beingDragged){
			transform.localPosition = new Vector3(transform.localPosition.x+2*delta.x, transform.localPosition.y+2*delta.y, transform.localPosition.z);
		}
	}

	void MyOnPinchMove(Vector2 fing1, Vector2 fing2, float delta) {
		if (!large.activeSelf){
			// Each pinch event steps the scale by 0.2 in the pinch direction, clamped to 0.5–3;
			// for example, 2.9 growing gives 3.1, which is clamped to 3.
			float newScale = Mathf.Clamp (transform.localScale.x + Mathf.Sign(delta)*0.2f, minScale, maxScale);
			transform.localScale = new Vector3(newScale , newScale, 1.0f);
		}
	}

	void MyDoubleTap(Vector2 startPos) {
		if (!large.activeSelf && startPos.y > tilesContainerHeight*(Screen.height/2048.0f)){
			transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	void OnDestroy() {
		// unregister the events!
		FingerGestures.OnDragMove   -= new FingerGestures.DragMoveEventHandler(MyOnDragMove);
		FingerGestures.OnPinchMove  -= new FingerGestures.PinchMoveEventHandler(MyOnPinchMove);
		FingerGestures.OnDoubleTap  -= new FingerGestures.TapEventHandler(MyDoubleTap);
	}
	
	void haitzEndSwipe(){
		// Stops any iTween animation on the tiles panel before allowing swipes again.
		iTween.Stop(panelFichas.gameObject);
		SetIsSwipe(true);
	}
	
	public void SetIsSwipe(bool swipe){
		isSwipe = swipe;
	}

	public void SetBeingDragged(bool dragged){
		beingDragged = dragged;
	}
}
