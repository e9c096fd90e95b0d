/*
 * Runs the profile screen. On Start it localizes the fixed labels and sends a "playerinfo" request
 * with the stored playId. LoadInfo then writes the name, the points and three game counts into
 * their labels when called with the data.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class OnPerfLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// The labels are localized before the request goes out, so the headings are in place
		// before any data arrives.
		this.UpdateLanguage();

		SmartFoxConnection connection = (SmartFoxConnection) GameObject.Find("SFSConnection").GetComponent("SmartFoxConnection");
		ISFSObject inObj = new SFSObject ();
		inObj.PutInt("player", PlayerPrefs.GetInt("playId"));
		connection.getSmartFox ().Send (new ExtensionRequest ("playerinfo", inObj));

	}	


	/// <summary>
	/// The points get a " pts" suffix. pri goes to the "Partidas ganadas" row, ult to "Partidas
	/// perdidas" and jug to "Partidas jugadas", each as plain integer text.
	/// </summary>
	public void LoadInfo(int puntos, int pri, int ult, int jug, string nam){

		this.transform.FindChild("Datos/Nombre/Label").GetComponent<UILabel>().text = nam;
		this.transform.FindChild("Datos/Puntos/Label").GetComponent<UILabel>().text = puntos.ToString() + " pts";

		this.transform.FindChild("Estadisticas/Partidas ganadas/Res/Label").GetComponent<UILabel>().text = pri.ToString();
		this.transform.FindChild("Estadisticas/Partidas perdidas/Res/Label").GetComponent<UILabel>().text = ult.ToString();
		this.transform.FindChild("Estadisticas/Partidas jugadas/Res/Label").GetComponent<UILabel>().text = jug.ToString();
	}

	/// <summary>
	/// Sets each statistics row's heading, the points title, the window header and the button text
	/// from Language keys.
	/// </summary>
	void UpdateLanguage (){
		this.transform.FindChild("Estadisticas/Partidas ganadas/Label").GetComponent<UILabel>().text = Language.Get("HD_PERF_GAN");
		this.transform.FindChild("Estadisticas/Partidas jugadas/Label").GetComponent<UILabel>().text = Language.Get("HD_PERF_JUG");
		this.transform.FindChild("Estadisticas/Partidas perdidas/Label").GetComponent<UILabel>().text = Language.Get("HD_PERF_PERD");
		this.transform.FindChild("Datos/Puntos/Titulo").GetComponent<UILabel>().text = Language.Get("HD_PERF_TIT2");
		this.transform.FindChild("Ventana/Cabeceras/Label").GetComponent<UILabel>().text = Language.Get("HD_PERF_TIT1");
		this.transform.FindChild("Button/Label").GetComponent<UILabel>().text = Language.Get("HD_PERF_BUT");
	}	
}
