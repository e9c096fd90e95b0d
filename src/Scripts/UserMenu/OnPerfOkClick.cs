/*
 * Returns to the userMenu scene when the attached widget is clicked.
 */
using UnityEngine;

public class OnPerfOkClick : MonoBehaviour {

	void OnClick () {
	    Application.LoadLevel("userMenu");
	}
}
