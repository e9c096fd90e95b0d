// Stands in for NGUI 2's UIInput: a text field shown through the label below it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public bool selected;

	string mText = "";

	// What has been typed; the label below the field shows it.
	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			UILabel label = gameObject.GetComponentInChildren<UILabel>();
			if (label != null)
				label.text = mText;
		}
	}

	// What pressing return in the field does: the field's object gets OnSubmit.
	public void Submit()
	{
		gameObject.SendMessage("OnSubmit");
	}
}
