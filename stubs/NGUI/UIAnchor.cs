// Stands in for NGUI 2's UIAnchor: keeps its object placed on a widget (the container), offset by a
// fraction of the container's size.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public UIWidget widgetContainer;
	public Vector2 relativeOffset;

	// Each frame the object is put at the container's centre plus relativeOffset times the container's
	// size, both in world units; its depth (z) is kept. Without a container the object stays where it is.
	void Update()
	{
		if (widgetContainer == null)
			return;
		Transform box = widgetContainer.transform;
		Vector3 size = Vector3.Scale((Vector3)widgetContainer.localSize, box.lossyScale);
		Vector3 p = box.position;
		p.x += relativeOffset.x * size.x;
		p.y += relativeOffset.y * size.y;
		p.z = transform.position.z;
		transform.position = p;
	}
}
