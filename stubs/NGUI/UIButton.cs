// Stands in for NGUI 2's UIButton: a clickable widget whose colour shows whether it is enabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	static readonly Color disabled = new Color(0.5f, 0.5f, 0.5f, 1f);

	UIWidget mWidget;
	Color mNormal;

	// Colours the button's widget: its own colour when enabled, grey when not. Nothing is animated here,
	// so the change is always immediate.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (mWidget == null)
		{
			mWidget = gameObject.GetComponentInChildren<UIWidget>();
			if (mWidget == null)
				return;
			mNormal = mWidget.color;
		}
		mWidget.color = shouldBeEnabled ? mNormal : disabled;
	}
}
