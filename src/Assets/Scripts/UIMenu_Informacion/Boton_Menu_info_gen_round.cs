/*
 * On click, activates the information menu cached in Start and hides the button's grandparent
 * panel, renaming it roundV.
 */
using UnityEngine;

// Clase para mostrar el menú de información
public class OnRoundInfoClick : MonoBehaviour 
{
	private GameObject info;

	void Start ()
	{
		info = GameObject.Find ("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
	}

	void OnClick () 
	{
		info.SetActive (true);
		transform.parent.parent.gameObject.SetActive (false);
		transform.parent.parent.name = "roundV";
	}
}
