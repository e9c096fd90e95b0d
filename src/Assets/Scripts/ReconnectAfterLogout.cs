/*
 * On scene start, asks SFSConnection's SmartFoxConnection component to reconnect to SmartFox.
 */
using UnityEngine;

public class ReconnectAfterLogout : MonoBehaviour {




	// Use this for initialization
	void Start () {
		// Find returns null when no active object is named SFSConnection, so this line throws.
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().ReconnectToSmartFox();
	}
}
