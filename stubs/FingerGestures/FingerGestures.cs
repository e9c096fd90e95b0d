// Stand-in for the FingerGestures input library: the gesture events the game listens to.
// There is no touch screen: the host raises each gesture with the Raise methods.
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection { RIGHT, LEFT, UP, DOWN }

	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
	public delegate void TapEventHandler(Vector2 fingerPos);
	public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

	public static event DragMoveEventHandler OnDragMove;
	public static event PinchMoveEventHandler OnPinchMove;
	public static event TapEventHandler OnDoubleTap;
	public static event SwipeEventHandler OnSwipe;

	public static void RaiseDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (OnDragMove != null)
			OnDragMove(fingerPos, delta);
	}

	public static void RaisePinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (OnPinchMove != null)
			OnPinchMove(fingerPos1, fingerPos2, delta);
	}

	public static void RaiseDoubleTap(Vector2 fingerPos)
	{
		if (OnDoubleTap != null)
			OnDoubleTap(fingerPos);
	}

	public static void RaiseSwipe(Vector2 startPos, SwipeDirection direction, float velocity)
	{
		if (OnSwipe != null)
			OnSwipe(startPos, direction, velocity);
	}

	// Forgets every subscriber (the engine's reset between runs).
	public static void Reset()
	{
		OnDragMove = null;
		OnPinchMove = null;
		OnDoubleTap = null;
		OnSwipe = null;
	}
}
