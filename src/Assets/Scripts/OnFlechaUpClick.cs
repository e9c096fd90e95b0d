/*
 * Steps the rounds counter in this object's own Label up through 3, 6 and 9, wrapping from 9 back
 * to 3; any other number becomes 9.
 */
using UnityEngine;

public class OnFlechaUpClick : MonoBehaviour {

	private void OnClick()
	{
		int nRounds = int.Parse(transform.FindChild("Label").GetComponent<UILabel>().text);

		switch (nRounds)
		{
			case 9:				
				nRounds = 3;
				break;
			case 6:				
				nRounds = 9;
				break;
			case 3:				
				nRounds = 6;
				break;

			default:				
				nRounds = 9;
				break;
		}

		transform.FindChild("Label").GetComponent<UILabel>().text = nRounds.ToString();
	}
}
