/*
 * Configures and animates a notification pop-up. ShowPopUp picks the visible children by type and
 * may attach a click handler to ButtonOk. It then scales the pop-up from near zero to 1.1 and
 * bounces it back to 1. DismissAlert scales it up 10%, shrinks it to 0.001 and destroys it. Types
 * 0 and 3 dismiss themselves after 3 seconds. The parent UIPanel's widgetsAreStatic flag is
 * cleared for each animation and restored in the tween callbacks.
 */
using UnityEngine;
using System.Collections;

public class PopUpConfiguration : MonoBehaviour {
	
	private void Start()
	{
		transform.FindChild("ButtonDismiss/Label").GetComponent<UILabel>().text = Language.Get("HD_END_BUTTON");
		transform.FindChild("Titulo/Label").GetComponent<UILabel>().text = Language.Get("HD_END_GAME");
	}
	
	//0 == no seleccionar aceptar, 1 == Solo aceptar, 2 == Dos botones, 3 Activar Titulo
	public void ShowPopUp(int type, string text, string title)
	{
		// A visible Small object is hidden while the pop-up shows; in the game scene, DismissAlert
		// shows Display/Small again.
		if(GameObject.Find("Small") != null)
			GameObject.Find("Small").SetActive(false);
		
		gameObject.SetActive(true);
		switch(type)
		{
		// Type 0 has no buttons and no title, and dismisses itself after 3 seconds.
		case 0:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(false);
			transform.FindChild("ButtonOk").gameObject.SetActive(false);
			transform.FindChild("Titulo").gameObject.SetActive(false);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			StartCoroutine("RemoveNotification");
			break;
		
		// Type 1 has a centered OK button that dismisses the pop-up on click through the
		// DismissAlert component.
		case 1:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(false);
			transform.FindChild("ButtonOk").gameObject.SetActive(true);
			transform.FindChild("ButtonOk").localPosition = new Vector3(0, -143, 0);
			transform.FindChild("ButtonOk").gameObject.AddComponent<DismissAlert>();
			transform.FindChild("Titulo").gameObject.SetActive(false);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			break;
		
		// Type 2 puts OK on the left and Dismiss on the right; OK gives up the game through
		// OnOkeyOptionClick.
		case 2:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(false);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").localPosition = new Vector3(130, -143, 0);
			transform.FindChild("ButtonOk").gameObject.SetActive(true);
			transform.FindChild("ButtonOk").localPosition = new Vector3(-130, -143, 0);
			transform.FindChild("ButtonOk").gameObject.AddComponent<OnOkeyOptionClick>();
			transform.FindChild("Titulo").gameObject.SetActive(false);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			break;
		
		// Type 3 is like type 0, but with the title shown.
		case 3:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(false);
			transform.FindChild("ButtonOk").gameObject.SetActive(false);
			transform.FindChild("Titulo").gameObject.SetActive(true);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			StartCoroutine("RemoveNotification");
			break;
			
		// Type 4 has the same layout as type 2, but OK leaves the game through OnOkeyBackClick.
		case 4:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(false);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").localPosition = new Vector3(130, -143, 0);
			transform.FindChild("ButtonOk").gameObject.SetActive(true);
			transform.FindChild("ButtonOk").localPosition = new Vector3(-130, -143, 0);
			transform.FindChild("ButtonOk").gameObject.AddComponent<OnOkeyBackClick>();
			transform.FindChild("Titulo").gameObject.SetActive(false);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			break;
		
		// Any other type shows only the text and starts no auto-dismiss.
		default:
			transform.FindChild("Bajo/Espon").gameObject.SetActive(true);
			transform.FindChild("ButtonDismiss").gameObject.SetActive(false);
			transform.FindChild("ButtonOk").gameObject.SetActive(false);
			transform.FindChild("Titulo").gameObject.SetActive(false);
			transform.FindChild("Texto").GetComponent<UILabel>().text = text;
			break;
		}
		
	    // Non-static widgets let the panel redraw while the scale tweens run; DisablePanel sets
	    // the flag back when the bounce ends.
	    NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = false;
	    transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1.1f, "time", 1f, "delay", 0));
		// This second tween is delayed 0.6 s and runs for 0.5 s, then calls DisablePanel on this
		// object.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "delay", 0.6f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "DisablePanel", "oncompletetarget", gameObject));
	}
	
	private IEnumerator RemoveNotification()
	{
		yield return new WaitForSeconds(3);
		DismissAlert();
		
	}
	
	public void DismissAlert()
	{
		if(Application.loadedLevelName.Equals("game"))
		{
			if(GameObject.Find("Display").transform.FindChild("Small") != null)
				GameObject.Find("Display").transform.FindChild("Small").gameObject.SetActive(true);
		}
	    NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = false;
		// Grows to 10% above the current scale over 0.25 s, then shrinks to 0.001 starting at 0.25
		// s; DestroyComponent removes the object at the end.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f*transform.localScale.x, "y", 1.1f*transform.localScale.y, "z", 1.1f*transform.localScale.z, "time", 0.25f, "delay", 0));
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "z", 0.001f, "time", 0.5f, "delay", 0.25f, "oncomplete", "DestroyComponent", "oncompletetarget", gameObject));
	}
	
	private void DisablePanel()
	{
		NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = true;
	}
	
	private void DestroyComponent()
	{
		NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = true;
		Destroy(gameObject);
	}
}
