/*
 * Left arrow on a help page. It loads the previous page prefab, with Ayuda1 wrapping to Ayuda8,
 * and adds it under the same UI root. It then slides the current page off to the right and the new
 * page in from the left, and destroys the old page.
 */
using UnityEngine;

public class OnHelpLeftClick : MonoBehaviour {
	
	private GameObject go;
	private int maxPantallas = 8;
	
	void OnClick()
	{
		GameObject goIni;
		// The page's OnHelpLoad1 sits three levels above this button, and its id is the current
		// page number.
		if(transform.parent.parent.parent.GetComponent<OnHelpLoad1>().id == 1)
		{
		 	goIni = (GameObject)Resources.Load("Ayuda"+(maxPantallas));
		}
		else {
		 	goIni = (GameObject)Resources.Load("Ayuda"+(transform.parent.parent.parent.GetComponent<OnHelpLoad1>().id - 1));
		}
		go = NGUITools.AddChild(GameObject.Find(transform.parent.parent.parent.GetComponent<OnHelpLoad1>().mainui+"/Camera/Anchor"), goIni);
		go.name = "Ayuda";
		
		// Cambiando la layer
		go.transform.FindChild("Fondo/Base").gameObject.layer = go.layer;
		go.transform.FindChild("Fondo/Collider").gameObject.layer = go.layer;
		
		go.transform.localPosition = new Vector3(-1300f, 0f, 0f);
		
		go.GetComponent<OnHelpLoad1>().mainui = transform.parent.parent.parent.GetComponent<OnHelpLoad1>().mainui;
		iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", 1300, "time", 1f, "islocal", true, "oncomplete", "DestroyHelp", "oncompletetarget", gameObject));
		iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1f, "islocal", true, "delay", 0.25f));
	}
	
	private void DestroyHelp()
	{
		Destroy(transform.parent.parent.parent.gameObject);
	}
}
