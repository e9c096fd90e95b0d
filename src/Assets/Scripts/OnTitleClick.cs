/*
 * Toggles an information panel on the board: each click swaps between the "General" view and a
 * separate info menu, and always hides the "Ronda" view. Start caches the objects by scene path,
 * so it must run before any click, and GameObject.Find returns null if a path is missing.
 * ResetPanel makes the panel's widgets static again.
 */
using UnityEngine;

public class OnTitleClick : MonoBehaviour {
	
	private GameObject derecha;
	private GameObject izquierda;
	private GameObject general;
	private GameObject ronda;
	private GameObject info;
	private Transform contenedor;
	private UIPanel panel;
	
	// Use this for initialization
	void Start () {
		panel = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications").GetComponent<UIPanel>();
		general = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("General").gameObject;
		ronda = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("Ronda").gameObject;
		contenedor = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("Ronda/Datos/ListaPuntos").transform;
		info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
	}
	
	void OnClick() {
		
		// This lets the panel redraw the widgets that are being shown or hidden. ResetPanel sets
		// it back to true.
		panel.widgetsAreStatic = false;
		
		if(general.activeSelf) {
			general.SetActive(false);
			info.SetActive(true);
		} else {
			general.SetActive(true);
			info.SetActive(false);
		}
		
		ronda.SetActive(false);
	}
	
	public void ResetPanel() {
		panel.widgetsAreStatic = true;
	}
}
