// Stands in for NGUI 2's UISlider: a value from 0 to 1 that reports its changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float val);

	public OnValueChange onValueChange;

	float mValue = 1f;

	// Setting a new value (clamped to 0..1) calls onValueChange with it.
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
				return;
			mValue = v;
			if (onValueChange != null)
				onValueChange(v);
		}
	}
}
