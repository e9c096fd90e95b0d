/*
 * Swaps the information panel holding this button for a new round panel that slides in from the
 * right. On click it copies the old panel's end and game-over flags into the new one, then moves
 * both panels sideways over one second. When the move completes, the old panel, three levels above
 * this button, is destroyed.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityMVC;

public class OnGeneralInfoDer : MonoBehaviour
{
    private GameObject ronda;
    private GameObject container;
    private GameObject go;

    // Use this for initialization
    void Start()
    {
        ronda = (GameObject)Resources.Load("Ronda");
        container = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").gameObject;        
    }

    void OnClick()
    {
        // The outgoing panel is renamed before the new one, named Ronda, is added next to it in
        // the same container.
        this.transform.parent.parent.parent.gameObject.name = "roundV";
        go = NGUITools.AddChild(container, ronda);
        go.name = "Ronda";
        go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd =this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
        go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
		// When opened from here, the round panel always starts on player 1.
		go.GetComponent<OnRoundInfoLoad>().playerNum = 1;
        go.transform.localPosition = new Vector3(1300,0,0);
        go.GetComponent<OnRoundInfoLoad>().enabled = true;
        // Static widgets are switched off so that the panel redraws them while iTween moves them.
        NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;
        // The callback runs on this button, and its DestroyObject removes the old panel once the
        // new one is centred.
        iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1.0f, "islocal", true, "oncomplete", "DestroyObject", "oncompletetarget", this.gameObject));
        iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", -1300, "time", 1.0f, "islocal", true));
    } 
    void SetWidgetsToStatic()
    {
        NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = true;
    }

    void DestroyObject()
    {
        Destroy(transform.parent.parent.parent.gameObject);
    }
}
