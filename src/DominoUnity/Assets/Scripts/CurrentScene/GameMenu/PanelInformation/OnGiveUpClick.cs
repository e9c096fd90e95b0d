/*
 * Labels the give-up button and, on click, opens a confirmation popup of type 2 that shows the
 * exit warning.
 */
using UnityEngine;
using UnityMVC;

public class OnGiveUpClick : MonoBehaviour {
	
	void Start () {		
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAME_REND");
    }
	
    void OnClick()
    {
        // Only one popup is kept: any popup already at child 0 of the notification window is
        // destroyed before the new one is added.
        if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
            Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
		
        GameObject currentPopup = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
		currentPopup.GetComponent<PopUpConfiguration>().ShowPopUp(2, Language.Get("HD_WARN_EXIT"), string.Empty);
    }
}
