using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

//Botones de la sala de espera: aceptar (accept = true) o rechazar la partida con el icono elegido.
public class OnAnswerClick : MonoBehaviour {

	public bool accept;
	private GameObject icons;

	void Start ()
	{
		icons = GameObject.Find("UI Waiting/Camera/Anchor/Panel/SinConfirmar/Fondo/Nuevo Estudio/Mas Rodajes/Tu/Icono");
	}

	private void OnClick()
	{
		GetComponent<Collider>().enabled = false;
		ISFSObject obj = new SFSObject();
		obj.PutInt("partida", GameObject.Find("Player").GetComponent<Game>().GetId());
		obj.PutInt("player", PlayerPrefs.GetInt("playId"));
		obj.PutBool("answer", accept);
		obj.PutInt("icon", icons.GetComponent<OnIconClick>().getIcon());
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("answerwaitingroom", obj));
	}
}
