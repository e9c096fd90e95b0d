/*
 * Shows the turn intro popup. LoadUserInformation fills in the player's name, the open or closed
 * state, the icon sprite and scale, the last tile and the remaining tiles, then ShowAll animates
 * the stars and panels in. If an object named IntroTurno(Clone) exists, HideAll waits three
 * seconds and animates everything out over two more. It then calls ShowAllInformation on the
 * parent and destroys the popup. Without such an object, those two steps happen at once.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class TurnIntroManager : MonoBehaviour {

	public void LoadUserInformation(string name, bool open, int lastTile, int remTiles, string icName, Vector3 icSize)
    {

    
        transform.FindChild("Letrero/Label").GetComponent<UILabel>().text = Language.Get("HD_WARN_CON_TURN")+" " + name;

        // The icon sprite is visible only when open is true, but its sprite and scale are still
        // set while it is hidden.
        transform.FindChild("Info/Background/Icon/Icono").gameObject.SetActive(open);

        if(open)
        transform.FindChild("Info/Background/Icon/Label").GetComponent<UILabel>().text = "Open";
        else
         transform.FindChild("Info/Background/Icon/Label").GetComponent<UILabel>().text = "Closed";
        transform.FindChild("Info/Background/Icon/Icono").GetComponent<UISprite>().spriteName = icName;
        transform.FindChild("Info/Background/Icon/Icono").localScale = icSize;

        transform.FindChild("Info/Ficha/Ficha").GetComponent<FichaSprite>().SetNumFicha(lastTile);
        // Remaining tiles appear as "RT." followed by the count, for example RT.12.
        transform.FindChild("Info/NumTiles/Label").GetComponent<UILabel>().text = "RT." + remTiles;

        ShowAll();
    }

    public void ShowAll(){
        GameEffects.Turn360Element(transform.FindChild("EstrellaD").gameObject, 60f,true);
        GameEffects.Turn360Element(transform.FindChild("EstrellaI").gameObject, 60f,false);

        iTween.MoveTo(transform.FindChild("EstrellaD").gameObject, iTween.Hash("x", 450, "time", 1.0f, "islocal", true, "delay",0.5f));
        // Only the left star's move calls PlaySound, and it does so when the move starts after its
        // 0.5 second delay.
        iTween.MoveTo(transform.FindChild("EstrellaI").gameObject, iTween.Hash("x", -450, "time", 1.0f, "islocal", true, "delay",0.5f,"onstart","PlaySound","onstarttarget",gameObject));

        GameEffects.PopUpElementWithRebound(transform.FindChild("Letrero").gameObject,new Vector3(1f,1f,1f),0.5f);
        GameEffects.PopUpElementWithRebound(transform.FindChild("Info").gameObject,new Vector3(1f,1f,1f),1f);
        
        // Without such an object, the parent's information is shown and this popup destroyed in
        // the same frame, without waiting for the entrance animations.
        if (GameObject.Find("IntroTurno(Clone)") != null)
        {
            StartCoroutine("HideAll");
        }
        else {
            transform.parent.GetComponent<ShowGameInfo>().ShowAllInformation();
            Destroy(gameObject);
        }
    }

    private IEnumerator HideAll() {

        yield return new WaitForSeconds(3f);

        GameEffects.PopDownElementWithRebound(transform.FindChild("Info").gameObject,0.5f);
        GameEffects.PopDownElementWithRebound(transform.FindChild("Letrero").gameObject,1f);

        // The stars start leaving after a 1 second delay, and the two-second wait below covers
        // that delay plus the 1 second move.
        iTween.MoveTo(transform.FindChild("EstrellaD").gameObject, iTween.Hash("x", 1000, "time", 1.0f, "islocal",true,"delay",1f));
        iTween.MoveTo(transform.FindChild("EstrellaI").gameObject, iTween.Hash("x", -1000, "time", 1.0f, "islocal",true,"delay",1f));

        yield return new WaitForSeconds(2f);

        transform.parent.GetComponent<ShowGameInfo>().ShowAllInformation();
        Destroy(gameObject);
    }
    
    private void PlaySound() {
    	GetComponent<AudioSource>().Play();
    }
}
