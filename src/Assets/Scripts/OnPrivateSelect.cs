/*
 * Localizes its label. On click, it hides the first child and shows the second child of its fourth
 * ancestor.
 */
using UnityEngine;

public class OnPrivateSelect : MonoBehaviour {

	private void Start()
	{
		transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_GAMSETT_PRIV");
	}

	private void OnClick()
	{
		transform.parent.parent.parent.parent.GetChild(0).gameObject.SetActive(false);
		transform.parent.parent.parent.parent.GetChild(1).gameObject.SetActive(true);
	}
}
