// Stands in for NGUI 2's NGUIMath: measuring widgets.
using UnityEngine;

public static class NGUIMath
{
	// The box holding every active, enabled widget below t (t included), in t's local units. Each widget
	// is its localSize centred on it, carried up through the transforms between it and t (position and
	// scale; rotation is left out, as in the engine's plain positions).
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		foreach (UIWidget w in t.gameObject.GetComponentsInChildren<UIWidget>(false))
		{
			if (!w.enabled)
				continue;
			Vector3 half = (Vector3)w.localSize * 0.5f;
			Vector3 a = -half, b = half;
			for (Transform c = w.transform; c != t && c != null; c = c.parent)
			{
				a = Vector3.Scale(a, c.localScale) + c.localPosition;
				b = Vector3.Scale(b, c.localScale) + c.localPosition;
			}
			if (!any)
			{
				bounds = new Bounds(a, Vector3.zero);
				any = true;
			}
			bounds.Encapsulate(a);
			bounds.Encapsulate(b);
		}
		return bounds;
	}
}
