/*
 * When an empty player slot is clicked, opens one Nuevo Rodaje search box 70 units below the slot,
 * focuses its input, and asks the server for the friend list of the stored player id.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class OnNewPlayerClick : MonoBehaviour {

	private GameObject menu;

	void Start()
	{
		menu = (GameObject)Resources.Load("Nuevo Rodaje");
	}

	private void OnClick()
	{
		// The showing flag on OnMasRodajesClick stops a second box from opening until
		// OnPlayerClick clears it.
		if(!transform.parent.parent.GetComponent<OnMasRodajesClick>().GetIsShowing())
		{
			transform.parent.parent.GetComponent<OnMasRodajesClick>().SetIsShowing(true);
			GameObject newRundaje  = NGUITools.AddChild(gameObject.transform.parent.parent.gameObject, menu);
			newRundaje.transform.localPosition = new Vector3(0,transform.localPosition.y - 70, 0);
			newRundaje.transform.FindChild("Input").GetComponent<UIInput> ().selected = true;

			ISFSObject user = new SFSObject();
			user.PutInt("usuario", PlayerPrefs.GetInt("playId"));
			GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("friendlist",user));
		}	
	}
}
