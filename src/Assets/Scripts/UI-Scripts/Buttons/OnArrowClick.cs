using UnityEngine;
using System;

//This class represents the behaviour of arrows in order to move to the left or right
public class OnArrowClick : MonoBehaviour {
	/// <summary>
	/// Set on each move and read later by NextMove to find the PositionBoard.
	/// </summary>
	GameObject panel;	//old panel
	public string dir= "right"; //Direction of the movement
	public string turn="your";
	/// <summary>
	/// The limits are in a 1536x2048 reference layout and are scaled to the real screen; on a
	/// 1024-high screen the vertical band is 475 to 750.
	/// </summary>
	int panelSupTop=1500; //the limit of the screen to swipe
	int panelSupBot=950; //the limit of the screen to swipe
	int panelLeft=750 ; //the limit of the screen to swipe
	int panelRight=750 ; //the limit of the screen to swipe
	/// <summary>
	/// Blocks a second click or swipe until NextMove runs at the end of the tween.
	/// </summary>
	bool waitingFormove = true;
	
	void Start()
	{
		// The event is static, so OnDestroy must remove this handler again.
		FingerGestures.OnSwipe+=MySwipe; //register the method to call when the user performs a swipe movement
	}
	
	void OnClick () {
		if(waitingFormove){
			waitingFormove = false;
			panel = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
			if(dir.Equals("right")){
				// Moves one panel width, scaled by the x scale of the camera's parent. The dir
				// string passed as onCompleteParams selects the string overload of NextMove.
				iTween.MoveBy(panel, iTween.Hash("x", 1080*NGUITools.FindCameraForLayer(0).transform.parent.localScale.x, "space", Space.Self, "onCompleteTarget", this.gameObject, "onCompleteParams", dir, "onComplete", "NextMove", "time", 1.0f)); //load the messed panel
			}
			else if(dir.Equals("left")){
				iTween.MoveBy(panel, iTween.Hash("x", -1080*NGUITools.FindCameraForLayer(0).transform.parent.localScale.x, "space", Space.Self, "onCompleteTarget", this.gameObject, "onCompleteParams", dir, "onComplete", "NextMove", "time", 1.0f)); //load the messed panel		
			}
		}
	}
	
	//Method that detect when it has to move the panels
	void MySwipe (Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		//If the user is touching the correct area of the screen it can be moved
		if(waitingFormove && startPos.y<panelSupTop*(Screen.height/2048f) && startPos.y>panelSupBot*(Screen.height/2048f)){
			panel = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
			//dependeing of the touchX position and swipe we need move in one direction or the other
			if(dir.Equals("right") && startPos.x < panelLeft*(Screen.width/1536f) && direction == FingerGestures.SwipeDirection.RIGHT){ //left arrow
				waitingFormove = false;
				// Passing the SwipeDirection enum selects the enum overload of NextMove.
				iTween.MoveBy(panel, iTween.Hash("x", 1080*NGUITools.FindCameraForLayer(0).transform.parent.localScale.x, "space", Space.Self, "onCompleteTarget", this.gameObject, "onCompleteParams", direction, "onComplete", "NextMove", "time", 1.0f)); //load the messed panel
			}
			else if(dir.Equals("left") && startPos.x > panelRight*(Screen.width/1536f) && direction == FingerGestures.SwipeDirection.LEFT){ //Right arrow
				waitingFormove = false;
				iTween.MoveBy(panel, iTween.Hash("x", -1080*NGUITools.FindCameraForLayer(0).transform.parent.localScale.x, "space", Space.Self, "onCompleteTarget", this.gameObject, "onCompleteParams", direction, "onComplete", "NextMove", "time", 1.0f)); //load the messed panel
			}
		}
	}
	
	//After the movement is done, we need to refresh de panel messed
	public void NextMove(FingerGestures.SwipeDirection direction){
		waitingFormove = true;
		if(direction == FingerGestures.SwipeDirection.RIGHT){
			panel.GetComponent<PositionBoard>().getPanelAtTheRight().transform.localPosition = new Vector3 (panel.GetComponent<PositionBoard>().gelPosOfPanelLeft() - 1080f, 0, 0);
			panel.GetComponent<PositionBoard>().getPanelAtTheLeft().GetComponent<FillGames>().LoadGamesForPanel(true);
		}
		else if(direction == FingerGestures.SwipeDirection.LEFT){
			panel.GetComponent<PositionBoard>().getPanelAtTheLeft().transform.localPosition = new Vector3 (panel.GetComponent<PositionBoard>().gelPosOfPanelRight()+1080f, 0, 0);
			panel.GetComponent<PositionBoard>().getPanelAtTheRight().GetComponent<FillGames>().LoadGamesForPanel(false);
		}
	}
	
	//After the movement is done, we need to refresh de panel messed
	public void NextMove(string direction){
		waitingFormove = true;
		// Branches on the field dir; OnClick passes that same value as the parameter.
		if(dir.Equals("right")){
			panel.GetComponent<PositionBoard>().getPanelAtTheRight().transform.localPosition = new Vector3 (panel.GetComponent<PositionBoard>().gelPosOfPanelLeft() - 1080f, 0, 0);
			panel.GetComponent<PositionBoard>().getPanelAtTheLeft().GetComponent<FillGames>().LoadGamesForPanel(true);
		}
		else if(dir.Equals("left")){
			panel.GetComponent<PositionBoard>().getPanelAtTheLeft().transform.localPosition = new Vector3 (panel.GetComponent<PositionBoard>().gelPosOfPanelRight()+1080f, 0, 0);
			panel.GetComponent<PositionBoard>().getPanelAtTheRight().GetComponent<FillGames>().LoadGamesForPanel(false);
		}
	}
	
	//unregister the method
	void OnDestroy()
	{
		// Without this the static event would keep calling a destroyed object.
		FingerGestures.OnSwipe -= MySwipe;
	}
}
