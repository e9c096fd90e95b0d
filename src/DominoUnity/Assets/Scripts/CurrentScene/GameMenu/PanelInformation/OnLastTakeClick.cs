/*
 * Lets the player announce their last tile. When exactly one child is left under the tile panel,
 * the button is disabled and greyed, the server is notified, and the player is marked as having
 * called. Otherwise, a type 1 popup shows the HD_WARN_ULT_TOMA warning.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityMVC;

public class OnLastTakeClick : MonoBehaviour {
	
	void Start () {
        transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAME_ULT");        
    }
	
    void OnClick()
    {
        GameObject tilePanel = GameObject.Find("UI Fichas/Camera/Anchor/Panel/Tiles");
        if (tilePanel.transform.GetChildCount() == 1)
        {
			GetComponent<UIButton>().enabled = false;
			GetComponent<UIButton>().UpdateColor(false, true);
            // The isLastCalled check guards the notification, so it is sent at most once per
            // player.
            if(!GameObject.Find("Main").GetComponent<Game>().getPlayerById(PlayerPrefs.GetInt("playId")).isLastCalled())
                NotifyOtherPlayers();
             GameObject.Find("Main").GetComponent<Game>().getPlayerById(PlayerPrefs.GetInt("playId")).setLastCalled(true);
        }
        else {
            // Any popup already shown is destroyed before the new one is added, so only one stays
            // on screen.
            if (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0)
                Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
            GameObject currentPopup = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"), (GameObject)Resources.Load("PopUpMessage"));
			currentPopup.GetComponent<PopUpConfiguration>().ShowPopUp(1, Language.Get("HD_WARN_ULT_TOMA"), string.Empty);
        }
    }
    private void NotifyOtherPlayers()
    {
        Game game = GameObject.Find("Main").GetComponent<Game>(); 
        int id = game.GetId();
        ISFSObject dataObject = new SFSObject();
        dataObject.PutInt("partida", id);
        dataObject.PutInt("user", PlayerPrefs.GetInt("playId"));
        // The message is the text key and the player's stored name joined by "-". The same payload
        // is sent to both the lasttake and the notificacion extensions.
        dataObject.PutUtfString("message", "HD_WARN_ULT_TOMA_2" + "-" + PlayerPrefs.GetString("playName"));
        GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("lasttake", dataObject));
        GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("notificacion", dataObject));
    }
}
