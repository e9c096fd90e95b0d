/*
 * A click opens the Display's Large panel with a pop-up animation and has its OnHistorialLoad load
 * all its information; Start caches the panel.
 */
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;

public class LoadRoundHistorial : MonoBehaviour {

	private Transform largeDisplay;
	
	// Use this for initialization
	void Start () {
		largeDisplay = GameObject.Find("Display").transform.FindChild("Large");
	}
	
	void OnClick(){
		largeDisplay.gameObject.SetActive(true);
		GameEffects.PopUpElementWithRebound(largeDisplay.gameObject, new Vector3(1f, 1f, 1f), 0.5f);
		largeDisplay.GetComponent<OnHistorialLoad>().LoadWholeInformation();
	}
}
