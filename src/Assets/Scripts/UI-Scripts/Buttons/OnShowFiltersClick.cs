using UnityEngine;

//This class represents the action I wnat to do when I press one of the 2 buttons to choose bet
public class OnShowFiltersClick : MonoBehaviour {

	GameObject panel;
	GameObject newProduction;
	/// <summary>
	/// isShowing says whether a filter panel is open; isName picks which one, and OnChangeFilter
	/// also sets it.
	/// </summary>
	bool isShowing;
	bool isName;
	
	void Start () {
		panel = GameObject.Find("UI UserMenu/Camera/Anchor/Panel");
		isName = true; //Name who ever wants to group in this mode
		isShowing = false; //not filtering
		newProduction = GameObject.Find("UI UserMenu/Camera/Anchor/Panel").transform.FindChild("NewProduction").gameObject;
	}
	
	void OnClick () {
		if(!isShowing){ //If it is not showing the way of filtering
			// NewProduction stays hidden while a filter is open and comes back when it closes.
			newProduction.SetActive(false);//hide
			if(isName){ //name mode
				panel.transform.FindChild("FiltroNombre").GetChild(0).gameObject.SetActive(true); //Filter toggle
			}
			else{
				panel.transform.FindChild("FiltroOtros").GetChild(0).gameObject.SetActive(true);//secund filter
			}
			isShowing = true;
		}
		else{ //It is already showing
			newProduction.SetActive(true);//show
			// Closes the panel isName points to; OnChangeFilter swaps the active panel together
			// with isName, so the two stay in step.
			if(isName){
				panel.transform.FindChild("FiltroNombre").GetChild(0).gameObject.SetActive(false);
			}
			else{
				panel.transform.FindChild("FiltroOtros").GetChild(0).gameObject.SetActive(false);
			}
			isShowing = false;
		}
	}
	
	public bool GetIsName(){
		return isName;
	}
	
	public void SetIsName(bool tmp){
		isName = tmp;
	}
}
