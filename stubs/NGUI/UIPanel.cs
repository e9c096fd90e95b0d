// Stands in for NGUI 2's UIPanel: the component that batches and draws the widgets below it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Static widgets are not re-checked for movement each frame by NGUI; nothing is drawn here, so this is
	// only the flag the scripts set and read.
	public bool widgetsAreStatic;
	public float alpha = 1f;
}
