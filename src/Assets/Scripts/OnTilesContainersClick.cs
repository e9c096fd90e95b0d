/*
 * Toggles the tile rack between collapsed and expanded: it shows or hides the tiles, sets
 * TilesContainer's y-scale to 120 or 60 and moves the bottom of the layer-0 camera's viewport.
 */
using UnityEngine;

public class OnTilesContainersClick : MonoBehaviour
{
	private Transform tilesPanel;
  	private int tilesContinerMaxSize = 120;
	private int tilesContinerMinSize = 60;
	private float boardCameraMax = 0.07f;
	private float boardCameraMin = 0.14f;
	
	void Start ()
	{ 
		tilesPanel = GameObject.Find ("UI Fichas/Camera/Anchor/Panel").transform;
	}
	
	void OnClick()
	{
		// Any y-scale of 60 or less counts as collapsed. Expanding sets the camera's viewport
		// bottom to 0.14, and collapsing sets it to 0.07.
		if (tilesPanel.FindChild("TilesContainer").localScale.y < tilesContinerMinSize+1){
			tilesPanel.FindChild("Tiles").gameObject.SetActive(true);
			tilesPanel.FindChild("TilesContainer").localScale = new Vector3(tilesPanel.FindChild("TilesContainer").localScale.x, tilesContinerMaxSize, tilesPanel.FindChild("TilesContainer").localScale.z);
			NGUITools.FindCameraForLayer(0).rect = new Rect(0, boardCameraMin, 1, 1);
		}else{
			tilesPanel.FindChild("Tiles").gameObject.SetActive(false);
			tilesPanel.FindChild("TilesContainer").localScale = new Vector3(tilesPanel.FindChild("TilesContainer").localScale.x, tilesContinerMinSize, tilesPanel.FindChild("TilesContainer").localScale.z);
			NGUITools.FindCameraForLayer(0).rect = new Rect(0, boardCameraMax, 1, 1);
		}
	}
}
