/*
 * Links a slider to a horizontally scrolling tile row. While the Slider child is active, each
 * frame recomputes the scroll range from the tile count and sets the slider from the row's
 * position. OnSliderChange moves the row to match the slider value.
 */
using UnityEngine;

public class ScrollFichas : MonoBehaviour {

	private Transform panelFichas;
	private float maxDespl;
	private int numFichas;
	private float initX;
	private float screenProportion;
	private float rescaleProportion;
	private float tilesXSize = 161f;
	
	private void Start()
	{
		screenProportion = (float)Screen.height / (float)Screen.width;
		rescaleProportion = 2048f / Screen.height;
		panelFichas = transform.parent.FindChild("Tiles");
		initX = 32f*(-2.25f*screenProportion+5f);
		numFichas = panelFichas.GetChildCount();
		// The scroll range is in 2048-high units: row width plus margins, minus screen width,
		// floored at 0. For example, 10 tiles on a 1536x2048 screen gives initX =
		// 32*(-2.25*1.333+5) = 64, so the range is 128+1610-1536-40 = 162.
		maxDespl = Mathf.Clamp(initX*2 + numFichas * tilesXSize - Screen.width*rescaleProportion - 40f, 0f, float.MaxValue);
	}
	
	private void Update()
	{
		if(transform.FindChild("Slider").gameObject.activeSelf)
		{
		numFichas = panelFichas.GetChildCount();
		maxDespl = Mathf.Clamp(initX*2 + numFichas * tilesXSize - Screen.width*rescaleProportion - 40f, 0f, float.MaxValue);
		
		UISlider slider = GetComponentInChildren<UISlider>();
		if(!NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic)
			NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = true;
		if(maxDespl != 0)
		{
			// Position 0 maps to slider value 1 and -maxDespl maps to 0, the inverse of
			// OnSliderChange.
			slider.sliderValue = Mathf.Clamp01(1 + panelFichas.localPosition.x / maxDespl);
		}
		else{
			slider.sliderValue = 1;
		}
		}
	}
	
	public void OnSliderChange(float stepValue)
	{
		NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = false;
		panelFichas.localPosition = new Vector3((stepValue - 1) * maxDespl, 0, 0);
	}
}
