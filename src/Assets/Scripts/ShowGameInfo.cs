/*
 * Builds the per-player information panels (children "Info0" to "Info4") and the marker slots
 * under the board's ContainerMarcador. EnableUserInformation is the entry point, taking arrays
 * indexed by player. If any player has no tiles left, it opens the round summary instead.
 * Otherwise it fills each player's panel in turn. Start must run first because it loads the
 * turn-intro prefab and caches the marker container. The eye button's OnEyeClick state decides
 * which panels the show and hide methods animate.
 */
using UnityEngine;
using System;

public class ShowGameInfo : MonoBehaviour {
	
	/// <summary>
	/// Holds the marker slots "Cont1" to "Cont5". Player index num maps to slot num+1.
	/// </summary>
	private GameObject		containerIconos;
	
	private Color 	color0;
	private Color 	color1;
	private Color 	color2;
	private Color 	color3;
	private Color 	color4;
	private Color 	colorG;
	/// <summary>
	/// The panel layout is rearranged only on the first non-game-over call.
	/// PlaceInformationPosition copies positions between panels, so running it again would move
	/// them a second time.
	/// </summary>
	private bool 	firstTime;
	private GameObject turnDisplay;
	
	// Use this for initialization
	void Start () {
		containerIconos	= GameObject.Find(Constants.TABLERO+"/ContainerMarcador");
		// This is a prefab, not a scene object. SetTurnFromPlayer clones it under this object when
		// the turn changes.
		turnDisplay = (GameObject)Resources.Load ("IntroTurno");
		firstTime 	= true;
		color0 		= Color.green;
		color1 		= Color.blue;
		color2 		= Color.yellow;
		color3 		= Color.red;
		color4 		= Color.cyan;
		colorG 		= new Color(229f/255f, 223f/255f, 63f/255f);
	}
	
	/// <summary>
	/// ficha.Length sets the player count, and every other array must be at least that long or
	/// indexing throws. The tile counts in tilecont also decide whether the game is over.
	/// </summary>
	public void EnableUserInformation(int[] ficha, bool[] turn, int[] icon, int[] tilecont, bool[] open, String[] nam, bool[] mand, bool changeTurn) {
		// When the game is over, the small display is hidden and the round summary slides in. No
		// player panel is updated.
		if (isGameOver(tilecont)) {
			GameObject.Find("Display").transform.FindChild("Small").gameObject.SetActive(false);
			LoadRoundInformation();
		} else {
			transform.FindChild("Activador/Ojo").GetComponent<OnEyeClick>().SetNumPla(ficha.Length);
			
			SetPlayersColors();
			
			if(firstTime) {
				PlaceInformationPosition(ficha.Length);
				firstTime = false;
			}
		
			for(int i = 0; i < ficha.Length; i++) {
				transform.FindChild("Info"+i).gameObject.SetActive(true);
				SetFichaFromPlayer(i, ficha[i]);
				SetTurnFromPlayer(i, turn[i], nam[i], open[i], ficha[i], tilecont[i], changeTurn, icon[i]);
				SetNumTilesFromPlayer(i, tilecont[i]);
				SetOpenFromPlayer(i, open[i]);
				SetIconFromPlayer(i, icon[i]);
				SetNameFromPlayer(i, nam[i]);
				CheckIsYourInformation(i, icon[i], open[i]);
			}
		}
	}
	
	/// <summary>
	/// Returns true as soon as any entry is zero. An empty array gives false.
	/// </summary>
	private bool isGameOver(int[] fich) {
	
		for(int i = 0; i < fich.Length; i++) {
			if (fich[i] == 0) {
				return true;
			}
		}
		return false;
	
	}
	
	public void SetFichaFromPlayer(int num, int ficha) {
		transform.FindChild("Info"+num+"/Ficha/Ficha").GetComponent<FichaSprite>().SetNumFicha(ficha);
	}
	
	/// <summary>
	/// lt and rt are passed through to the turn intro. The circle behind the current player turns
	/// orange, and every other player's circle turns grey.
	/// </summary>
	public void SetTurnFromPlayer(int num, bool turn, string nam, bool op, int lt, int rt, bool changeTurn, int ic) {
		transform.FindChild("Info"+num+"/Background/Turno").gameObject.SetActive(turn);
		
		if (turn) {
			transform.FindChild("Info"+num+"/Background/Circulo").GetComponent<UISprite>().color = new Color(235f/255f, 164f/255f, 34f/255f, 255f);
			GameEffects.PopUpElementWithRebound(transform.FindChild("Info"+num+"/Background/Turno").gameObject, new Vector3(96,91,1), 0.5f);
			GameEffects.Turn360Element (transform.FindChild("Info"+num+"/Background/Turno").gameObject, 15, false);
			// Any earlier intro clone is destroyed first, so at most one "IntroTurno(Clone)" stays
			// under this object. Unity names instantiated copies with that "(Clone)" suffix.
			if (changeTurn) {
				if (transform.FindChild("IntroTurno(Clone)") != null) {
					Destroy(transform.FindChild("IntroTurno(Clone)").gameObject);
				}
				GameObject turnIntro = NGUITools.AddChild(this.gameObject, turnDisplay);
				turnIntro.GetComponent<TurnIntroManager> ().LoadUserInformation (nam, op, lt, rt, GetSpriteById(ic), GetSpriteSizeById(ic));
			}
		} else {
			transform.FindChild("Info"+num+"/Background/Circulo").GetComponent<UISprite>().color = new Color(157f/255f, 157f/255f, 157f/255f, 255f);
		}
		
		// In "only current" mode, and when the turn has not just changed, the current player's
		// panel pops up to full size. Other panels shrink only if they are not already collapsed,
		// meaning their x scale is above 0.1.
		if (transform.FindChild ("Activador/Ojo").GetComponent<OnEyeClick> ().state.Equals (OnEyeClick.State.OnlyCurrent) && !changeTurn) {
			if (turn) {
				GameEffects.PopUpElementWithReboundAndSound(transform.FindChild("Info"+num).gameObject, new Vector3(1,1,1),0.1f);
			} else {
				if (transform.FindChild("Info"+num).localScale.x > 0.1) {
					GameEffects.FastPopDownElementWithRebound(transform.FindChild("Info"+num).gameObject, 0.1f);
				}
			}
		}
	}
	
	public void SetNumTilesFromPlayer(int num, int numTiles) {
		// The label's "RT." prefix is what Reduce and Increse strip before parsing.
		transform.FindChild("Info"+num+"/NumTiles/Label").GetComponent<UILabel>().text = "RT."+numTiles;
	}
	
	public void ReduceNumTilesFromPlayer(int num) {
		// Reads the count back from the label, for example "RT.7" becomes 6 and is written as
		// "RT.6". int.Parse throws if the label no longer has the "RT." plus number form.
		int numTiles = int.Parse(transform.FindChild("Info"+num+"/NumTiles/Label").GetComponent<UILabel>().text.Replace("RT.", ""))-1;
		transform.FindChild("Info"+num+"/NumTiles/Label").GetComponent<UILabel>().text = "RT."+numTiles;
	}
	
	public void IncreseNumTilesFromPlayer(int num) {
		int numTiles = int.Parse(transform.FindChild("Info"+num+"/NumTiles/Label").GetComponent<UILabel>().text.Replace("RT.", ""))+1;
		transform.FindChild("Info"+num+"/NumTiles/Label").GetComponent<UILabel>().text = "RT."+numTiles;
	}
	
	/// <summary>
	/// The icon only shows for open players. The label reads "Open" or "Closed".
	/// </summary>
	public void SetOpenFromPlayer(int num, bool open) {
		transform.FindChild("Info"+num+"/Background/Icon/Icono").gameObject.SetActive(open);
		if(open) {
			transform.FindChild("Info"+num+"/Background/Icon/Label").GetComponent<UILabel>().text = "Open";
		} else {
			transform.FindChild("Info"+num+"/Background/Icon/Label").GetComponent<UILabel>().text = "Closed";
		}
	}
	
	public void SetIconFromPlayer(int num, int icon) {		
		transform.FindChild("Info"+num+"/Background/Icon/Icono").GetComponent<UISprite>().spriteName = GetSpriteById(icon);
		transform.FindChild("Info"+num+"/Background/Icon/Icono").localScale = GetSpriteSizeById(icon);
	}
	
	/// <summary>
	/// Names longer than 11 characters are cut to 11 and suffixed with "...". For example,
	/// "ABCDEFGHIJKLM" becomes "ABCDEFGHIJK...".
	/// </summary>
	public void SetNameFromPlayer(int num, string nam) {
		string nombre;
		
		if(nam.Length > 11) {
			nombre = nam.Substring(0,11)+"...";
		} else {
			nombre = nam;
		}
		
		transform.FindChild("Info"+num+"/Background/Nombre").GetComponent<UILabel>().text = nombre;
		
	}	
	
	/// <summary>
	/// Open players' marker slots show their icon. The slot that getPlayerNumById maps from
	/// PlayerPrefs "playId" is always shown, and when that player is closed it shows a fixed chair
	/// sprite at 104x128 instead. MakePixelPerfect runs before that scale override.
	/// </summary>
	public void CheckIsYourInformation(int num, int ico, bool op) {
			
		containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").gameObject.SetActive(op);
		containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").GetComponent<UISprite>().spriteName = GetSpriteById(ico);
		containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").GetComponent<UISprite>().MakePixelPerfect();
		
		if(GameObject.Find("Main").GetComponent<Game>().getPlayerNumById(PlayerPrefs.GetInt("playId")) == num+1)  {
			containerIconos.transform.FindChild("Cont"+(num+1)).gameObject.SetActive(true);
			if(!op) {
				containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").gameObject.SetActive(true);
				containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").GetComponent<UISprite>().spriteName = "silla_circulo_ventana_ppal";
				containerIconos.transform.FindChild("Cont"+(num+1)+"/Icon/icon").localScale = new Vector3(104, 128, 1);
			}	
		} else {
			containerIconos.transform.FindChild("Cont"+(num+1)).gameObject.SetActive(op);
		}
	}
	
	/// <summary>
	/// Ids 1 to 8 each name a sprite. Any other id falls back to the same sprite as id 8.
	/// </summary>
	private string GetSpriteById(int icon) {
		switch (icon) {
			case 1:
				return "ico_barco";
			case 2:
				return "ico_coche";
			case 3:
				return "ico_corason";
			case 4:
				return "ico_cowboy";
			case 5:
				return "ico_kungfu";
			case 6:
				return "ico_motosierra";
			case 7:
				return "ico_ovni";
			case 8:
				return "ico_tioburon";
			default:
				return "ico_tioburon";
		}
	}
	
	/// <summary>
	/// These sizes follow the same ids as GetSpriteById. Unknown ids also fall back to id 8's size.
	/// </summary>
	private Vector3 GetSpriteSizeById(int icon) {
		switch (icon) {
			case 1:
				return new Vector3(131, 51, 1);
			case 2:
				return new Vector3(134, 69, 1);
			case 3:
				return new Vector3(117, 85, 1);
			case 4:
				return new Vector3(118, 74, 1);
			case 5:
				return new Vector3(75, 121, 1);
			case 6:
				return new Vector3(99, 96, 1);
			case 7:
				return new Vector3(118, 56, 1);
			case 8:
				return new Vector3(90, 96, 1);
			default:
				return new Vector3(90, 96, 1);
		}
	}
	
	
	/// <summary>
	/// Moves panels into the gaps left by absent players. With 2 players, Info1 takes Info4's spot.
	/// With 3, Info1 takes Info2's spot and then Info2 takes Info4's. With 4, Info2 takes Info3's
	/// spot and then Info3 takes Info4's. The order matters because each source is read before it
	/// is overwritten. Info0 never moves, and other counts change nothing.
	/// </summary>
	private void PlaceInformationPosition(int numPlayers) {
		switch(numPlayers) {
		case 2:
			transform.FindChild("Info1").localPosition = transform.FindChild("Info4").localPosition;
			break;
		case 3:
			transform.FindChild("Info1").localPosition = transform.FindChild("Info2").localPosition;
			transform.FindChild("Info2").localPosition = transform.FindChild("Info4").localPosition;
			break;
		case 4:
			transform.FindChild("Info2").localPosition = transform.FindChild("Info3").localPosition;
			transform.FindChild("Info3").localPosition = transform.FindChild("Info4").localPosition;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// All five panels are coloured whatever the player count, so each "InfoN" child must exist.
	/// </summary>
	private void SetPlayersColors() {
		transform.FindChild("Info0/Ficha/Ficha/Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = color0;
		transform.FindChild("Info1/Ficha/Ficha/Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = color1;
		transform.FindChild("Info2/Ficha/Ficha/Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = color2;
		transform.FindChild("Info3/Ficha/Ficha/Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = color3;
		transform.FindChild("Info4/Ficha/Ficha/Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UISprite>().color = color4;
	}
	
	/// <summary>
	/// Every child collapses, including "Activador" and any intro clone. Each is delayed 0.1 s per
	/// child index, so index 3 starts after 0.3 s.
	/// </summary>
	public void HideAllInformation() {
		for(int i = 0; i < transform.childCount; i++) {
			GameEffects.FastPopDownElementWithRebound(transform.GetChild(i).gameObject, 0.1f*i);
		}
	}
	
	/// <summary>
	/// In "All" mode, every active child except the intro clone pops up, staggered by index. In
	/// "only current" mode, only panels whose turn marker is active pop up, plus "Activador" at
	/// once. In any other mode only "Activador" appears.
	/// </summary>
	public void ShowAllInformation() {
		if (transform.FindChild ("Activador/Ojo").GetComponent<OnEyeClick> ().state.Equals (OnEyeClick.State.All)) {
			for(int i = 0; i < transform.childCount; i++) {
				if(transform.GetChild(i).gameObject.activeSelf && !transform.GetChild(i).name.Equals("IntroTurno(Clone)")) {
					GameEffects.PopUpElementWithReboundAndSound(transform.GetChild(i).gameObject, new Vector3(1,1,1),0.1f*i);
				}
			}
		} else if (transform.FindChild ("Activador/Ojo").GetComponent<OnEyeClick> ().state.Equals (OnEyeClick.State.OnlyCurrent)) {
			for (int i = 0; i < transform.childCount; i++) {
				if (transform.GetChild (i).gameObject.activeSelf && !transform.GetChild(i).name.Equals("IntroTurno(Clone)") && !transform.GetChild(i).name.Equals("Activador")) {
					if (transform.GetChild (i).FindChild ("Background/Turno").gameObject.activeSelf) {
						GameEffects.PopUpElementWithReboundAndSound (transform.GetChild (i).gameObject, new Vector3 (1, 1, 1), 0.1f * i);
					}
				}
			}
			GameEffects.PopUpElementWithReboundAndSound (transform.FindChild ("Activador").gameObject, new Vector3 (1, 1, 1), 0f);
		} else {
			GameEffects.PopUpElementWithReboundAndSound (transform.FindChild ("Activador").gameObject, new Vector3 (1, 1, 1), 0f);
		}
	}
	
	/// <summary>
	/// Only children whose name contains "Info" are touched. The current player's panel pops up,
	/// and others collapse only if their x scale is exactly 1.
	/// </summary>
	public void ShowNextInfo() {
		for(int i = 0; i < transform.childCount; i++) {
			if(transform.GetChild(i).name.Contains("Info")) {
				if(transform.GetChild(i).FindChild("Background/Turno").gameObject.activeSelf) {
					GameEffects.PopUpElementWithReboundAndSound(transform.GetChild(i).gameObject, new Vector3(1,1,1),0.1f*i);
				} else {
					if(transform.GetChild(i).localScale.x == 1f) {
						GameEffects.FastPopDownElementWithRebound(transform.GetChild(i).gameObject, 0.1f*i);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only in the "game" scene. A new "General" panel is created under the board's centre at
	/// local x 1300, marked as both the end and game over, and slid to x 0 over one second. Its
	/// panel's widgets are made non-static so the movement is drawn.
	/// </summary>
	private void LoadRoundInformation() {
		
		if (Application.loadedLevelName.Equals ("game")) {
			GameObject general = (GameObject)Resources.Load ("General");
			GameObject center = GameObject.Find ("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro");
			GameObject instance = NGUITools.AddChild (center, general);
			instance.name = "General";
			instance.transform.localPosition = new Vector3 (1300, 0, 0);
			
			instance.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose> ().isEnd = true;
			instance.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose> ().isGameOver = true;
			instance.SetActive (true);
			
			NGUITools.FindInParents<UIPanel> (instance).widgetsAreStatic = false;
			iTween.MoveTo (instance, iTween.Hash ("x", 0, "time", 1f, "islocal", true));
		}
	}
}
