/*
 * Forward arrow of a previous-round summary panel, which sits three levels above the button. Each
 * click builds a new panel under the Centro container, slides it in from the right and pushes the
 * current one off to the left. While the current rondaNum is below -1, the new panel is the
 * summary of the next round; otherwise it is the general summary. The isEnd and isGameOver flags
 * on Fondo/Base are copied over so closing behaves the same, and the old panel is destroyed when
 * the tween ends.
 */
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

// Clase para el botón de avance
public class OnPrevRoundInfoDer : MonoBehaviour 
{
	private GameObject ronda;
	private GameObject general;
	private GameObject container;
	private GameObject go;

	// Cargamos todos los prefabs de información que se pueden necesitar
	void Start () 
	{
		ronda = (GameObject) Resources.Load ("PrevRound");
		general = (GameObject) Resources.Load ("General");
		container = GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").gameObject;
	}
	
	// Método que se ejecuta cuando se pulsa al botón
	void OnClick()
	{
		// Si no hemos pasado todas las ventanas de anteriores rondas cargamos el prefab con la siguiente
		if(transform.parent.parent.parent.GetComponent<OnPrevRoundInfoLoad>().rondaNum < -1)
		{
			transform.parent.parent.parent.name = "roundV";
			go = NGUITools.AddChild (container, ronda);
			go.name = "EndRonda";
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
			// Example: from rondaNum -3 the new panel gets -2 and asks for the current round minus
			// 2; at -1 the else branch runs instead.
			go.GetComponent<OnPrevRoundInfoLoad>().rondaNum = transform.parent.parent.parent.GetComponent<OnPrevRoundInfoLoad>().rondaNum + 1;
			// Starting at x 1300 lets the tween to x 0 slide it in while the old panel moves to
			// -1300.
			go.transform.localPosition = new Vector3(1300,0,0);
			go.GetComponent<OnPrevRoundInfoLoad>().enabled = true;
			NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;

			iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1f, "islocal", true, "oncomplete", "DestroyObject", "oncompletetarget", gameObject));
			iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", -1300, "time", 1f, "islocal", true));
		}
		// Si hemos llegado a la última encontrada cargamos la ventana de la general
		else
		{
			go = NGUITools.AddChild (container, general);
			go.name = "General";
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
			go.transform.localPosition = new Vector3(1300,0,0);
			transform.parent.parent.parent.name = "roundV";
			go.SetActive (true);
			NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;

			iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1f, "islocal", true, "oncomplete", "DestroyObject", "oncompletetarget", gameObject));
			iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", -1300, "time", 1f, "islocal", true));
		}
	}

	private void SetWidgetsToStatic()
	{
		NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = true;
	}


	/// <summary>
	/// Called through iTween's oncomplete on this button; it destroys the outgoing panel, and this
	/// button with it, once the new panel is in place.
	/// </summary>
	private void DestroyObject()
	{
		Destroy (transform.parent.parent.parent.gameObject);
	}
}
