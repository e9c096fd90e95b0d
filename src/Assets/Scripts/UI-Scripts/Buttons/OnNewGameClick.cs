using UnityEngine;

public class OnNewGameClick : MonoBehaviour {
	void OnClick () {
		// Destroy takes effect at the end of the frame, so the old and new Game components coexist
		// until then.
		if(GameObject.Find("Player").GetComponent<Game>() != null)
			Destroy(GameObject.Find("Player").GetComponent<Game>());
		GameObject.Find("Player").AddComponent<Game>(); //we need to create a new game and destroy the game previous one
		Application.LoadLevel("GameSettings"); //Change to the layout of settings
	}
}
