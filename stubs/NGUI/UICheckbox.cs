// Stands in for NGUI 2's UICheckbox: a box that a click checks or unchecks.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;

	// Sent by a click on the checkbox's object.
	void OnClick()
	{
		isChecked = !isChecked;
	}
}
