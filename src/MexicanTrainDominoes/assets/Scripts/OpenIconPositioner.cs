/*
 * Places an icon next to a tile and chooses which icon sprite it shows. The icon is the first
 * child of this object and is hidden or shown separately from its placement.
 */
using UnityEngine;

public class OpenIconPositioner : MonoBehaviour {
	
	
	/// <summary>
	/// Multiplies the tile's anchor offset by 1024 and raises y by sin(ang)*120, with ang in
	/// radians. For example, offset (0.25, -0.1) with ang π/2 gives x 256 and y 17.6. The z value
	/// is taken from the tile.
	/// </summary>
	public void SetIconPosition(GameObject fich, float ang) {
		
		Vector2 offset = fich.GetComponent<UIAnchor> ().relativeOffset;
		
		transform.localPosition = new Vector3 ((offset.x * 1024), (offset.y * 1024) + ((Mathf.Sin (ang)) * 120), fich.transform.localPosition.z);
	}
	
	public void HideIcon() {
		transform.GetChild (0).gameObject.SetActive (false);
	}
	
	public void ShowIcon() {
		// The icon appears only when this object is away from the local origin, where
		// SetIconPosition with a non-zero offset leaves it.
		if (transform.localPosition.x != 0 || transform.localPosition.y != 0) {
			transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	
	public void setIcon(int iconId) {
		
		Transform ico	= transform.GetChild(0);
		
		// Ids 1 to 8 each set a sprite and its scale. Any other id leaves the current sprite and
		// scale unchanged.
		switch (iconId) {
		case 1:
			ico.GetComponent<UISprite>().spriteName = "ico_barco";
			ico.transform.localScale = new Vector3(164, 64, 1);
			break;
		case 2:
			ico.GetComponent<UISprite>().spriteName = "ico_coche";
			ico.transform.localScale = new Vector3(168, 86, 1);
			break;
		case 3:
			ico.GetComponent<UISprite>().spriteName = "ico_corason";
			ico.transform.localScale = new Vector3(146, 106, 1);
			break;
		case 4:
			ico.GetComponent<UISprite>().spriteName = "ico_cowboy";
			ico.transform.localScale = new Vector3(148, 92, 1);
			break;
		case 5:
			ico.GetComponent<UISprite>().spriteName = "ico_kungfu";
			ico.transform.localScale = new Vector3(94, 152, 1);
			break;
		case 6:
			ico.GetComponent<UISprite>().spriteName = "ico_motosierra";
			ico.transform.localScale = new Vector3(124, 120, 1);
			break;
		case 7:
			ico.GetComponent<UISprite>().spriteName = "ico_ovni";
			ico.transform.localScale = new Vector3(148, 70, 1);
			break;
		case 8:
			ico.GetComponent<UISprite>().spriteName = "ico_tioburon";
			ico.transform.localScale = new Vector3(112, 120, 1);
			break;
		default:
			break;
		}
	}
}
