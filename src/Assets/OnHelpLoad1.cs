using UnityEngine;

//Pantalla de ayuda ("Ayuda1" a "Ayuda8"): su numero y la UI en la que se muestra.
public class OnHelpLoad1 : MonoBehaviour {

	public int id;
	/// <summary>
	/// Root UI the help is shown over, for example "UI UserMenu".
	/// </summary>
	public string mainui;
}
