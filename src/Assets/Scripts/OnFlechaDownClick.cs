/*
 * Steps the rounds counter in the sibling Marcador/Label down through 9, 6 and 3, wrapping from 3
 * back to 9; any other number becomes 9.
 */
using UnityEngine;

public class OnFlechaDownClick : MonoBehaviour {

	private void OnClick()
	{
		int nRounds = int.Parse(transform.parent.FindChild("Marcador/Label").GetComponent<UILabel>().text);

		switch (nRounds)
		{
			case 9:				
				nRounds = 6;
				break;

			case 6:
				nRounds = 3;				
				break;
			case 3:				
				nRounds = 9;
				break;

			default:				
				nRounds = 9;
				break;
		}

		transform.parent.FindChild("Marcador/Label").GetComponent<UILabel>().text = nRounds.ToString();
	}	
}
