using UnityEngine;

//Componente del objeto "Player": lo mantiene entre escenas y sabe si hay una carga en curso.
public class PlayerInfo : MonoBehaviour {

	private bool isLoading;

	void Awake(){
		//Don't destroy this object
		DontDestroyOnLoad(this.transform.gameObject);
	}

	public void SetIsLoading(bool loading){
		this.isLoading = loading;
	}

	public bool GetIsLoading(){
		return this.isLoading;
	}
}
