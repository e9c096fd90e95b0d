/*
 * Opens one player's round panel from the game menu. It hides the small display and the menu's
 * information panel, adds a Ronda panel at x 1300, and slides it to the centre over one second.
 * When the move ends, the panel's widgets are made static again.
 */
using UnityEngine;
using UnityMVC;

public class OnMenuInfo1Click : MonoBehaviour
{
    GameObject ronda;
    GameObject info;
    GameObject container;

    GameObject small;

    GameObject go;

    // Use this for initialization
    void Start()
    {
        small = UnityEngine.GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Display").transform.FindChild("Small").gameObject;
        ronda = (GameObject)Resources.Load("Ronda");
        info = UnityEngine.GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
        container = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").gameObject;
    }

    void OnClick()
    {
        small.SetActive(false);
        info.SetActive(false);
        go = NGUITools.AddChild(container, ronda);
        go.name = "Ronda";
        // The player number is the last character of this button's grandparent name plus one, so a
        // name ending in 2 gives player 3. Only a single final digit is read.
        go.GetComponent<OnRoundInfoLoad>().playerNum = int.Parse(transform.parent.parent.name.Substring(transform.parent.parent.name.Length - 1)) + 1;
        go.transform.localPosition = new Vector3(1300, 0, 0);
        go.GetComponent<OnRoundInfoLoad>().enabled = true;
        NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;
        iTween.MoveTo(go, iTween.Hash("x", 0, "time", 1.0f, "islocal", true, "oncomplete", "SetWidgetsToStatic", "oncompletetarget", this.gameObject));
    }

    void SetWidgetsToStatic()
    {
        NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = true;
    }
}
