/*
 * Cycles the player info panels through three display states, staggering each panel by 0.1 s per
 * index, so panel 3 starts after 0.3 s. After an accepted click, further clicks are ignored for
 * one second until ResetClick clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Click del botón del ojo. 3 estados. All, OnlyCurrent, None.
 * */

public class OnEyeClick : MonoBehaviour {

	public enum State{All, OnlyCurrent, None};
	public State state;
	private int numPla;
	private bool clicked;

	void Start () {
		// Start always resets the state to None and the panel count to the maximum; SetNumPla can
		// lower the count afterwards.
		state = State.None;
		numPla = Constants.MaxNumberOfPlayers;

		clicked = false;
	}

	public void SetNumPla(int nump){
		numPla = nump;
	}
	
	void OnClick() {
		if(!clicked){
			clicked = true;
			StartCoroutine ("ResetClick");

			switch (state) {
			case State.None:
				for ( int i = 0; i < numPla; i++){
					// From None, only panels whose Turno marker is active are popped up.
					if(this.transform.parent.parent.FindChild("Info"+i+"/Background/Turno").gameObject.activeSelf){
						GameEffects.PopUpElementWithReboundAndSound( this.transform.parent.parent.FindChild("Info"+i).gameObject, new Vector3(1f, 1f, 1f), 0.1f*i);
					}
				}
				this.transform.GetComponent<UISprite>().spriteName = "BTN_Players_Single";
				state = State.OnlyCurrent;
				break;
			case State.All:
				for ( int i = 0; i < numPla; i++){
					GameEffects.FastPopDownElementWithRebound( this.transform.parent.parent.FindChild("Info"+i).gameObject, 0.1f*i);
				}
				this.transform.GetComponent<UISprite>().spriteName = "BTN_Players_Null";
				state = State.None;
				break;
			case State.OnlyCurrent:
				for ( int i = 0; i < numPla; i++){
					// From OnlyCurrent, only panels whose x scale is exactly 0.001 are popped up;
					// the others are left as they are.
					if ( this.transform.parent.parent.FindChild("Info"+i).localScale.x == 0.001f ){
						GameEffects.PopUpElementWithReboundAndSound( this.transform.parent.parent.FindChild("Info"+i).gameObject, new Vector3(1f, 1f, 1f), 0.1f*i);
					}
				}
				this.transform.GetComponent<UISprite>().spriteName = "BTN_Players_Multi";
				state = State.All;
				break;
			}
		}
	}

	IEnumerator ResetClick(){
		yield return new WaitForSeconds(1f);
		clicked = false;
	}
}
