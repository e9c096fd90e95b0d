/*
 * Scrolls a vertical message list with a slider, at 60 units per message and a 1000-unit view. The
 * range is recomputed and the slider reset to 0 whenever the child count changes.
 */
using UnityEngine;

public class ScrollHistorial : MonoBehaviour {

	public Transform panelHistorial;
	private float maxDespl;
	private int numOfMessages;
	private float messageYSize = 60f;
	
	void Start ()
	{
		if(messageYSize * panelHistorial.GetChildCount() < 1000f)
		{
			maxDespl = 0;
		}
		else{
			maxDespl = messageYSize * panelHistorial.GetChildCount() - 1000f;
		}
		OnSliderChange(0f);
		numOfMessages = panelHistorial.GetChildCount();
	}
	
	void Update ()
	{
		if(numOfMessages != panelHistorial.GetChildCount())
		{
			numOfMessages = panelHistorial.GetChildCount();
			if(messageYSize * panelHistorial.GetChildCount() < 1000f)
			{
				maxDespl = 0;
			}
			else{
				maxDespl = messageYSize * panelHistorial.GetChildCount() - 1000f;
			}
			OnSliderChange(0f);
		}
	}
	
	public void OnSliderChange(float stepValue)
	{
		// A value of 0 shifts the list up by the full range, and 1 leaves it at 0. For example, 20
		// messages give 1200-1000 = a range of 200.
		panelHistorial.localPosition = new Vector3(0, (1f - stepValue) * maxDespl, 0);
	}
}
