// Stands in for NGUI 2's UIDragObject: while its object is pressed, dragging it moves the target.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	// Drags here move the target directly; the scripts ask for no after-effect.
	public enum DragEffect { None }

	public Transform target;
	public DragEffect dragEffect = DragEffect.None;

	bool mPressed;

	// Sent when the object is pressed or released (the scripts also call it to start a drag).
	public void OnPress(bool pressed)
	{
		mPressed = pressed;
	}

	// Sent while the pressed object is dragged, with the move in screen pixels. The UI camera spans two
	// world units over the screen's height, as under NGUI's UIRoot, so the target moves by that much.
	void OnDrag(Vector2 delta)
	{
		if (!enabled || !mPressed || target == null)
			return;
		float perPixel = 2f / Screen.height;
		target.position = target.position + new Vector3(delta.x * perPixel, delta.y * perPixel, 0f);
	}
}
