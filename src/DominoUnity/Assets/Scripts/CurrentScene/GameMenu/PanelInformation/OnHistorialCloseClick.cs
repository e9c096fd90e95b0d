/*
 * Closes the large history view by popping it down and deactivating it after one second. The small
 * view is restored only when no EndRonda panel sits under Centro.
 */
using UnityEngine;
using UnityMVC;

public class OnHistorialCloseClick : MonoBehaviour
{
	void Start () {		
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_HIST_TIT_SALTAR");
    }

    void OnClick()
    {
        // EndRonda is the name that OnGeneralInfoIzq gives to the previous-round panel.
        if (GameObject.Find("PosicionadorCentro/Centro").transform.FindChild("EndRonda") == null)
        {
            transform.parent.parent.parent.FindChild("Small").gameObject.SetActive(true);
            GameEffects.PopUpElementWithRebound(transform.parent.parent.parent.FindChild("Small").gameObject, Vector3.one, 0.5f);
        }
        GameEffects.FastPopDownElementWithRebound(transform.parent.parent.gameObject, 0.0f);
        Invoke("DisableLarge", 1.0f);
    }
    void DisableLarge()
    {
        transform.parent.parent.gameObject.SetActive(false);
    }
}
