// Stands in for NGUI 2's UIWidget: the base of every drawn element (colour, alpha, depth).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// The widget's extent in its own units before its localScale: NGUI 2 draws a widget as a unit quad
	// scaled by its transform, centred on it.
	internal virtual Vector2 localSize
	{
		get { return new Vector2(1f, 1f); }
	}
}
