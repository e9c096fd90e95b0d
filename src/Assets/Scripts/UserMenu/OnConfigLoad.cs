/*
 * On start, sets the settings checkboxes from PlayerPrefs and fills their labels, the confirm
 * button and the header with localized text.
 */
using UnityEngine;

public class OnConfigLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The code only ever unchecks a box. A stored 0 or a missing key, which GetInt reads as 0,
		// clears it; any other value leaves the box as the scene set it. OnSaveConfig writes these
		// keys as 1 or 0.
		if(PlayerPrefs.GetInt("cnfgNotifi") == 0){
			this.transform.FindChild("CheckboxNotificaciones").GetComponent<UICheckbox>().isChecked = false;;
		}
		if(PlayerPrefs.GetInt("cnfgNotifiSon") == 0){
			this.transform.FindChild("CheckboxNotificacionesSonido").GetComponent<UICheckbox>().isChecked = false;;
		}
		if(PlayerPrefs.GetInt("cnfgNotifiVib") == 0){
			this.transform.FindChild("CheckboxNotificacionesVibracion").GetComponent<UICheckbox>().isChecked = false;;
		}
		if(PlayerPrefs.GetInt("cnfgNotifiLum") == 0){
			this.transform.FindChild("CheckboxNotificacionesLuz").GetComponent<UICheckbox>().isChecked = false;;
		}
		if(PlayerPrefs.GetInt("cnfgSonido") == 0){
			this.transform.FindChild("CheckboxSonido").GetComponent<UICheckbox>().isChecked = false;;
		}

		this.UpdateLanguage();
	}

	/// <summary>
	/// The checkbox labels are children of this object, while the confirm button and window header
	/// are found under the parent.
	/// </summary>
	void UpdateLanguage (){

		this.transform.FindChild("CheckboxNotificaciones/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_NOT");
		this.transform.FindChild("CheckboxNotificacionesSonido/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_NOT_SON");
		this.transform.FindChild("CheckboxNotificacionesVibracion/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_NOT_VIB");
		this.transform.FindChild("CheckboxNotificacionesLuz/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_NOT_LUM");
		this.transform.FindChild("CheckboxSonido/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_SON");

				
		this.transform.parent.FindChild("Confirmar/Button/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_CONF");
		this.transform.parent.FindChild("Ventana/Cabeceras/Label").GetComponent<UILabel>().text = Language.Get("HD_CONF_TIT1");
	}
}
