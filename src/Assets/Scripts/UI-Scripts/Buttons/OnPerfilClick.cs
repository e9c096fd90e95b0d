using UnityEngine;

//In order to see the perfil section, in here we load the layout
public class OnPerfilClick : MonoBehaviour {
	void OnClick () {
		// Loads the scene named perfil; the name must match the build settings.
		Application.LoadLevel("perfil");
	}
}
