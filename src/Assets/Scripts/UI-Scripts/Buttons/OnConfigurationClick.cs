using UnityEngine;

//This class is use for change between the main screen and the configuration panel
public class OnConfigurationClick : MonoBehaviour {
	void OnClick () {
		// The scene name must match a scene in the build settings exactly.
		Application.LoadLevel("configuracion");
	}
}
