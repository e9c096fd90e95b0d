/*
 * Defines a static palette for tiles: each index from 00 to 12 has a fondo color and a circulo
 * color. The components are 0 to 1 floats, and the three-argument Color constructor leaves alpha
 * at 1. The fields are public static and not readonly, so any script can reassign a color for
 * every later reader.
 */
using UnityEngine;

public class ColoresFicha {

	/// <summary>
	/// Index 00 uses white for both parts.
	/// </summary>
	public static Color f00_fondo = Color.white;
	public static Color f00_circulo = Color.white;

	/// <summary>
	/// From index 01 on, each pair uses two distinct RGB values, except index 12.
	/// </summary>
	public static Color f01_fondo = new Color(0.666666667f,0.843137255f,0.909803939f);
	public static Color f01_circulo = new Color(0.243137255f,0.619607866f,0.729411781f);

	public static Color f02_fondo = new Color(0.701960802f,0.815686285f,0.549019635f);
	public static Color f02_circulo = new Color(0.341176480f,0.564705908f,0.054901965f);

	public static Color f03_fondo = new Color(0.8f,0.478431374f,0.478431374f);
	public static Color f03_circulo = new Color(0.8f,0.007843138f,0.007843138f);

	public static Color f04_fondo = new Color(0.792156875f,0.686274529f,0.513725519f);
	public static Color f04_circulo = new Color(0.564705908f,0.364705890f,0.054901965f);

	public static Color f05_fondo = new Color(0.513725519f,0.654901981f,0.850980401f);
	public static Color f05_circulo = new Color(0.168627456f,0.454901963f,0.850980401f);

	public static Color f06_fondo = new Color(0.909803927f,0.870588243f,0.635294139f);
	public static Color f06_circulo = new Color(0.913725495f,0.776470602f,0.007843138f);

	public static Color f07_fondo = new Color(0.764705896f,0.596078455f,0.701960802f);
	public static Color f07_circulo = new Color(0.666666687f,0.231372550f,0.384313732f);

	public static Color f08_fondo = new Color(0.698039234f,0.901960790f,0.905882359f);
	public static Color f08_circulo = new Color(0.035294119f,0.717647076f,0.725490212f);

	public static Color f09_fondo = new Color(0.643137276f,0.568627477f,0.811764717f);
	public static Color f09_circulo = new Color(0.266666681f,0.023529412f,0.811764717f);

	public static Color f10_fondo = new Color(1.000000000f,0.800000000f,0.600000000f);
	public static Color f10_circulo = new Color(1.000000000f,0.501960814f,0.000000000f);

	public static Color f11_fondo = new Color(0.952941179f,0.521568656f,0.521568656f);
	public static Color f11_circulo = new Color(0.486274511f,0.023529412f,0.023529412f);
	
	/// <summary>
	/// Index 12 uses the same mid gray for both fondo and circulo, so its circle has no contrast
	/// with the background.
	/// </summary>
	public static Color f12_fondo = new Color (0.498039216f, 0.498039216f, 0.498039216f);
	public static Color f12_circulo = new Color (0.498039216f, 0.498039216f, 0.498039216f);
}
