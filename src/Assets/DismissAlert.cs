/*
 * When its button is clicked, dismisses the parent pop-up and, in the "game" scene, re-activates
 * the information menu.
 */
using UnityEngine;

public class DismissAlert : MonoBehaviour {
	
	private GameObject info;
	void OnClick()
	{
		transform.parent.GetComponent<PopUpConfiguration>().DismissAlert();
		if(Application.loadedLevelName == "game")
		{
		 	info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
			info.SetActive(true);
		}
	}
}
