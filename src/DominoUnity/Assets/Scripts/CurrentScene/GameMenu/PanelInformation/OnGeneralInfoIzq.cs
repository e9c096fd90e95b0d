/*
 * Replaces the information panel holding this button with either the previous round's panel or, in
 * round 1, a new round panel. In both cases the outgoing panel's end and game-over flags are
 * copied into the new panel. The new panel slides from one side to the centre over one second
 * while the old one slides off the other side. When the move completes, the old panel is
 * destroyed.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityMVC;

public class OnGeneralInfoIzq : MonoBehaviour
{
    private GameObject container;
    private GameObject go;
    private GameObject roundinfo;
    private GameObject ronda;

    // Use this for initialization
    void Start()
    {
        roundinfo = (GameObject)Resources.Load("PrevRound");
        ronda = (GameObject)Resources.Load("Ronda");
        container = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro");

    }

    void OnClick()
    {
        // From round 2 on, the previous-round panel enters from the left at x -1300 and the
        // current panel leaves to the right at x +1300.
        if (GameObject.Find("Main").GetComponent<Game>().GetRound() > 1)
        {
            this.transform.parent.parent.parent.gameObject.name = "roundV";
            go = NGUITools.AddChild(container, roundinfo);
            go.name = "EndRonda";
            go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
            go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
            // The loader gets rondaNum 0 when the game is over and -1 otherwise, and this is set
            // before the component is enabled below.
            if (go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver)
            {
                go.GetComponent<OnPrevRoundInfoLoad>().rondaNum = 0;
            }
            else
            {
                go.GetComponent<OnPrevRoundInfoLoad>().rondaNum = -1;
            }
            go.transform.localPosition = new Vector3(-1300, 0, 0);
            go.GetComponent<OnPrevRoundInfoLoad>().enabled = true;
            NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;
            // The completion callback targets this button, and its DestroyObject removes the old
            // panel three levels up, which also removes the button itself.
            iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1.0f, "islocal", true, "oncomplete", "DestroyObject", "oncompletetarget", this.gameObject));
            iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", 1300, "time", 1.0f, "islocal", true));
        }
		
		else {
			// When GetRound() is 1 or less, the round panel enters from the right as in
			// OnGeneralInfoDer, but its playerNum is the game's player count rather than 1.
			this.transform.parent.parent.parent.gameObject.name = "roundV";
			go = NGUITools.AddChild(container, ronda);
			go.name = "Ronda";
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd =this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
			go.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = this.transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
			go.GetComponent<OnRoundInfoLoad>().playerNum = GameObject.Find("Main").GetComponent<Game>().GetNumOfPlayers();
			go.transform.localPosition = new Vector3(1300,0,0);
			go.GetComponent<OnRoundInfoLoad>().enabled = true;
			NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;
			iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1.0f, "islocal", true, "oncomplete", "DestroyObject", "oncompletetarget", this.gameObject));
			iTween.MoveTo(transform.parent.parent.parent.gameObject, iTween.Hash("x", -1300, "time", 1.0f, "islocal", true));
		}
    }

    void DestroyObject()
    {
        Destroy(transform.parent.parent.parent.gameObject);
    }
}
