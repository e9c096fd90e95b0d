/*
 * Treats each child as one button state: ChangeButton activates only the child at that index, and
 * isButtonActive reports whether any child is active.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {

	public ButtonManager () {}	
	
	public void ChangeButton(int state){
		for (int i=0; i<transform.childCount; i++){
			if(i==state){
				transform.GetChild(i).gameObject.SetActive(true);
			} else {
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	public bool isButtonActive(){
		for (int i=0; i<transform.childCount; i++){
			if (transform.GetChild(i).gameObject.activeSelf) return true;
		}
		return false;
	}
}
