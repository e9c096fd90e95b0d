using UnityEngine;

/// <summary>
/// Switches between the name filter and the other filter. It stores the mode in the
/// OnShowFiltersClick on Desplegador's first child so that button opens and closes the right one.
/// </summary>
public class OnChangeFilter : MonoBehaviour {
	GameObject panel;
	GameObject despl;
	
	void Start () {
		//We asing the elemenst of the layout so we just have to change their invisibility 
		panel = GameObject.Find("UI UserMenu/Camera/Anchor/Panel");
		despl = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Desplegador");
	}
	
	void OnClick () {
		// Assumes Desplegador's first child carries OnShowFiltersClick.
		if(despl.transform.GetChild(0).GetComponent<OnShowFiltersClick>().GetIsName()){
			panel.transform.FindChild("FiltroOtros").GetChild(0).gameObject.SetActive(true);//Choose the kind of filter
			panel.transform.FindChild("FiltroNombre").GetChild(0).gameObject.SetActive(false);
			despl.transform.GetChild(0).GetComponent<OnShowFiltersClick>().SetIsName(false);
		}
		else{
			panel.transform.FindChild("FiltroNombre").GetChild(0).gameObject.SetActive(true);
			panel.transform.FindChild("FiltroOtros").GetChild(0).gameObject.SetActive(false);
			despl.transform.GetChild(0).GetComponent<OnShowFiltersClick>().SetIsName(true);//Choose the kind of filter
		}
	}
}
