using UnityEngine;

public class OnTilesContainersClick : MonoBehaviour
{
	private Transform TilesContainer;
  	private int tilesContinerMaxSize = 120;
	private int tilesContinerMinSize = 60;
	private float boardCameraMax = 0.07f;
	private float boardCameraMin = 0.14f;
	
	void Start ()
	{ 
		TilesContainer = GameObject.Find ("UI Fichas/Camera/Anchor/Panel").transform;
	}
	
	void OnClick()
	{
		if (TilesContainer.FindChild("TilesContainer").localScale.y < tilesContinerMinSize+1){
			TilesContainer.FindChild("Tiles").gameObject.SetActive(true);
			TilesContainer.FindChild("TilesContainer").localScale = new Vector3(TilesContainer.FindChild("TilesContainer").localScale.x, tilesContinerMaxSize, TilesContainer.FindChild("TilesContainer").localScale.z);
			NGUITools.FindCameraForLayer(0).rect = new Rect(0, boardCameraMin, 1, 1);
		}else{
			TilesContainer.FindChild("Tiles").gameObject.SetActive(false);
			TilesContainer.FindChild("TilesContainer").localScale = new Vector3(TilesContainer.FindChild("TilesContainer").localScale.x, tilesContinerMinSize, TilesContainer.FindChild("TilesContainer").localScale.z);
			NGUITools.FindCameraForLayer(0).rect = new Rect(0, boardCameraMax, 1, 1);
		}
	}
}
