// Stands in for NGUI 2's UISprite: a widget showing one sprite of an atlas, named by spriteName.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";

	// NGUI sizes the sprite to its pixel size in the atlas. There is no atlas here, so the scale is left
	// as it is (the scripts set the scales they rely on themselves).
	public void MakePixelPerfect()
	{
	}
}
