/*
 * Cycles a genre icon through eight sprites on each click, giving each sprite its own local scale,
 * and exposes the current index through getIcon.
 */
using UnityEngine;

public class OnIconClick : MonoBehaviour {

	GameObject icon;
	int iconNum;

	void Start ()
	{
		// Starts at 1, but no sprite is set here. The first click moves to 2 and ico_coche, and
		// case 8 wraps back to 1 and ico_barco.
		iconNum = 1;

		icon = transform.FindChild("Background").gameObject;
	}

	private void OnClick()
	{
		// Each case sets the index and the sprite together, so after any click the index names the
		// sprite on screen. An index outside 1 to 8 would change nothing.
		switch (iconNum) {
		
			case 1:				
				iconNum = 2;
				icon.GetComponent<UISprite>().spriteName = "ico_coche";
					icon.transform.localScale = new Vector3 (168, 86, 1);
				break;
			
			case 2:			
				iconNum = 3;
				icon.GetComponent<UISprite>().spriteName = "ico_corason";
					icon.transform.localScale = new Vector3 (146, 106, 1);	
				break;
			
			case 3:
				iconNum = 4;
				icon.GetComponent<UISprite>().spriteName = "ico_cowboy";
					icon.transform.localScale = new Vector3 (148, 92, 1);	
				break;

			case 4:				
				iconNum = 5;
				icon.GetComponent<UISprite>().spriteName = "ico_kungfu";
					icon.transform.localScale = new Vector3 (94, 152, 1);
				break;
			case 5:
				iconNum = 6;
				icon.GetComponent<UISprite>().spriteName = "ico_motosierra";
					icon.transform.localScale = new Vector3 (124, 120, 1);
				break;
			case 6:
				iconNum = 7;
				icon.GetComponent<UISprite>().spriteName = "ico_ovni";
					icon.transform.localScale = new Vector3 (148, 70, 1);
				break;
			case 7:
				iconNum = 8;
				icon.GetComponent<UISprite>().spriteName = "ico_tioburon";
					icon.transform.localScale = new Vector3 (112, 120, 1);
				break;
			
			case 8:
				iconNum = 1;
				icon.GetComponent<UISprite>().spriteName = "ico_barco";
					icon.transform.localScale = new Vector3 (164, 64, 1);
				break;
			default:				
				break;
		}
	}

	/// <summary>
	/// OnOkClick reads this value as the game creator's icon.
	/// </summary>
	public int getIcon()
	{
		return iconNum;
	}
}
