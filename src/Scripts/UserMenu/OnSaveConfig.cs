/*
 * When clicked, stores each settings checkbox in PlayerPrefs as 1 or 0 and returns to userMenu.
 */
using UnityEngine;

public class OnSaveConfig : MonoBehaviour {

	void OnClick () {
		//Save the options, then go to User Menu
		PlayerPrefs.SetInt("cnfgNotifi", this.transform.parent.parent.FindChild("Opciones/CheckboxNotificaciones").GetComponent<UICheckbox>().isChecked ? 1 : 0);
		// The checkboxes are found under parent.parent/Opciones, so this button must sit two
		// levels below that container. The keys match those OnConfigLoad reads.
		PlayerPrefs.SetInt("cnfgNotifiLum", this.transform.parent.parent.FindChild("Opciones/CheckboxNotificacionesLuz").GetComponent<UICheckbox>().isChecked ? 1 : 0);
		PlayerPrefs.SetInt("cnfgNotifiSon", this.transform.parent.parent.FindChild("Opciones/CheckboxNotificacionesSonido").GetComponent<UICheckbox>().isChecked ? 1 : 0);
		PlayerPrefs.SetInt("cnfgNotifiVib", this.transform.parent.parent.FindChild("Opciones/CheckboxNotificacionesVibracion").GetComponent<UICheckbox>().isChecked ? 1 : 0);
		PlayerPrefs.SetInt("cnfgSonido", this.transform.parent.parent.FindChild("Opciones/CheckboxSonido").GetComponent<UICheckbox>().isChecked ? 1 : 0);
		Application.LoadLevel("userMenu");
	}
}
