/*
 * Drives the intro sign-in screen as a state machine in which each state has its own panel.
 * DrawNewState runs a coroutine that first hides the current state's panel, then stores the new
 * state and shows its panel, using iTween slides and timed waits. The transitioning flag drops any
 * call made while a change is running. Start picks the first state by whether a language is
 * already saved, and UpdateLanguage relabels every sign-in panel.
 */
using UnityEngine;
using System.Collections;

public class SigninController : MonoBehaviour {
	
	public enum SigninState
	{
		/// <summary>
		/// None is -1, so LanguageSelection through CheckingLogin take the values 0 to 4.
		/// </summary>
		None = -1,
		LanguageSelection,
		FacebookOrEmail,
		EnterEmail,
		EnterPassword,
		CheckingLogin,
	}

	/// <summary>
	/// Starts as None, which has no panel to hide, so the first transition only shows a panel.
	/// </summary>
	private SigninState state = SigninState.None;
	private GameObject cortinaDerecha;
	private Transform language;
	private Transform portero;
	/// <summary>
	/// Seconds each iTween slide lasts; panel slide-ins are also delayed by half of it.
	/// </summary>
	private float transitionTime = 4f;
	private bool transitioning;

	/// <summary>
	/// Hides Signin, and deactivates the language panel after starting its start clip. A saved
	/// language skips selection and goes straight to FacebookOrEmail.
	/// </summary>
	private void Start () {
		language = transform.FindChild ("Language");
		cortinaDerecha = transform.FindChild ("Fondo/Movil/Posicionador_cortina_dcha").gameObject;
		portero = transform.FindChild ("Signin/Fondo");
		transform.FindChild ("Signin").gameObject.SetActive (false);
		language.GetComponent<Animation> ().Play ("start");
		language.gameObject.SetActive(false);
		if (PlayerPrefs.HasKey ("language")) {
			Language.SwitchLanguage (PlayerPrefs.GetString ("language"));
			UpdateLanguage ();
			DrawNewState (SigninState.FacebookOrEmail);
		}
		else
			DrawNewState (SigninState.LanguageSelection);
	}

	/// <summary>
	/// Requests made while a transition runs are discarded, not queued, so a click during a slide
	/// leaves the state as it is.
	/// </summary>
	public void DrawNewState (SigninState newState) {
		if (!transitioning) {
			transitioning = true;
			StartCoroutine (IEDrawNewState (newState));
		}
	}

	private IEnumerator IEDrawNewState (SigninState newState) {
		yield return StartCoroutine ("HideLastState");
		// The state changes between the two steps, so HideLastState acts on the old state and
		// ShowNewState on the new one.
		state = newState;
		yield return StartCoroutine ("ShowNewState");
		transitioning = false;
	}

	private IEnumerator ShowLanguage () {
		cortinaDerecha.transform.localPosition = Vector3.zero;
		language.gameObject.SetActive (true);
		language.GetComponent<Animation> ().Play ("show");
		yield return new WaitForSeconds (transform.FindChild ("Language").GetComponent<Animation> ().GetClip ("show").length);
	}

	private IEnumerator HideLanguage () {
		language.GetComponent<Animation> ().Play ("hide");
		yield return new WaitForSeconds (transform.FindChild ("Language").GetComponent<Animation> ().GetClip ("hide").length);
		language.gameObject.SetActive (false);
	}

	private IEnumerator ShowFacebookOrEmail () {
		cortinaDerecha.transform.localPosition = Vector3.zero;
		// The curtain slides to world x 0.375. At the same time portero starts at local x 1536 and
		// slides to world x 0 after half of transitionTime.
		iTween.MoveTo(cortinaDerecha, iTween.Hash("name", "show", "x", 0.375f, "space", Space.World, "time", transitionTime));
		transform.FindChild ("Signin").gameObject.SetActive (true);
		portero.localPosition = new Vector3 (1536f, 0f, -2f);
		iTween.MoveTo(portero.gameObject, iTween.Hash("name", "show", "x", 0f, "space", Space.World, "delay", transitionTime/2, "time", transitionTime));
		yield return StartCoroutine(ShowElement(transform.FindChild("Signin/Signin_0").gameObject));
	}

	private IEnumerator ShowNone () {
		// Slides the curtain to minus the screen aspect ratio and portero to local x 1.5. It waits
		// one transitionTime, then stops the show tweens, resets the curtain and hides Signin.
		iTween.MoveTo(cortinaDerecha, iTween.Hash("name", "show", "x", -(float)Screen.width/Screen.height, "space", Space.Self, "time", transitionTime));
		iTween.MoveTo(portero.gameObject, iTween.Hash("name", "show", "x", 1.5f, "space", Space.Self, "time", transitionTime));
		yield return new WaitForSeconds (transitionTime);
		iTween.StopByName ("show");
		cortinaDerecha.transform.localPosition = Vector3.zero;
		transform.FindChild ("Signin").gameObject.SetActive (false);
	}

	private IEnumerator HideFacebookOrEmail () {
		// HideElement returns after one frame, so the next panel's slide-in begins while this one
		// is still leaving.
		yield return StartCoroutine(HideElement(transform.FindChild("Signin/Signin_0").gameObject));
	}

	private IEnumerator ShowEnterEmail () {
		yield return StartCoroutine(ShowElement(transform.FindChild("Signin/Signin_1").gameObject));
		// Once the new panel is in place, moves the previous one to the same off-screen start
		// position that ShowElement uses.
		transform.FindChild("Signin/Signin_0").localPosition = new Vector3(-Screen.width*2048f/Screen.height, 0f, 0f);
	}

	private IEnumerator HideEnterEmail () {
		yield return StartCoroutine(HideElement(transform.FindChild("Signin/Signin_1").gameObject));
	}

	private IEnumerator ShowEnterPassword () {
		yield return StartCoroutine(ShowElement(transform.FindChild("Signin/Signin_2").gameObject));
		transform.FindChild("Signin/Signin_1").localPosition = new Vector3(-Screen.width*2048f/Screen.height, 0f, 0f);
	}

	private IEnumerator HideEnterPassword () {
		yield return StartCoroutine(HideElement(transform.FindChild("Signin/Signin_2").gameObject));
	}

	private IEnumerator HideElement (GameObject gO4Hiding) {
		// Slides the panel to world x twice the aspect ratio, for example 2*1024/768 ≈ 2.67 on a
		// 1024x768 screen, and yields once without waiting for the slide.
		iTween.MoveTo(gO4Hiding, iTween.Hash("name", "hide", "x", 2*(float)Screen.width/Screen.height, "space", Space.World, "time", transitionTime));
		yield return true;
	}

	private IEnumerator ShowElement (GameObject gO4Showing) {
		gO4Showing.SetActive (true);
		// The panel starts left of the screen at local x -width*2048/height, about -2730.7 on a
		// 1024x768 screen. It slides to world x 0 after half of transitionTime, and the coroutine
		// waits one transitionTime before stopping the tweens named hide and show.
		gO4Showing.transform.localPosition = new Vector3(-Screen.width*2048f/Screen.height, 0f, 0f);
		iTween.MoveTo(gO4Showing, iTween.Hash("name", "show", "x", 0f, "space", Space.World, "delay", transitionTime/2, "time", transitionTime));
		yield return new WaitForSeconds (transitionTime);
		iTween.StopByName ("hide");
		iTween.StopByName ("show");
	}

	private IEnumerator HideLastState () {
		// CheckingLogin and None, the latter through default, have no panel, so they only yield
		// once.
		switch (state) {
		case SigninState.CheckingLogin:
			yield return true;
			break;
		case SigninState.EnterEmail:
			yield return StartCoroutine ("HideEnterEmail");
			break;
		case SigninState.EnterPassword:
			yield return StartCoroutine ("HideEnterPassword");
			break;
		case SigninState.FacebookOrEmail:
			yield return StartCoroutine ("HideFacebookOrEmail");
			break;
		case SigninState.LanguageSelection:
			yield return StartCoroutine ("HideLanguage");
			break;
		default:
			yield return true;
			break;
		}
	}

	private IEnumerator ShowNewState () {
		switch (state) {
		case SigninState.CheckingLogin:
			// CheckingLogin shows no panel, so entering it only slides the previous panel out.
			yield return true;
			break;
		case SigninState.EnterEmail:
			yield return StartCoroutine ("ShowEnterEmail");
			break;
		case SigninState.EnterPassword:
			yield return StartCoroutine ("ShowEnterPassword");
			break;
		case SigninState.FacebookOrEmail:
			yield return StartCoroutine ("ShowFacebookOrEmail");
			break;
		case SigninState.LanguageSelection:
			yield return StartCoroutine ("ShowLanguage");
			break;
		case SigninState.None:
			yield return StartCoroutine ("ShowNone");
			break;
		default:
			yield return true;
			break;
		}
	}

	/// <summary>
	/// The two Input labels set here are the same ones the click handlers read as the typed email
	/// and password, so this call replaces any typed text with the HD_SIGN_INPUT prompt.
	/// </summary>
	public void UpdateLanguage () {
		Language.SwitchLanguage (PlayerPrefs.GetString ("language"));

		transform.FindChild ("Signin/Signin_0/ButtonEmail/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_MAIL");
		transform.FindChild ("Signin/Signin_0/ButtonFB/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_FACE");
		transform.FindChild ("Signin/Signin_0/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_TIT1");

		transform.FindChild ("Signin/Signin_1/LabelEnterEmail").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_TIT2");
		transform.FindChild ("Signin/Signin_1/ButtonEmail/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_ENV");
		transform.FindChild ("Signin/Signin_1/Input/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_INPUT");
		transform.FindChild("Signin/Signin_1/LabelNewAccountTxt").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_INFO1");

		transform.FindChild ("Signin/Signin_2/ButtonEmail/Label").GetComponent<UILabel> ().text = Language.Get ("HD_PERF_BUT");
		transform.FindChild ("Signin/Signin_2/ButtonPasswordForgotten/LabelPasswordForgotten").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_CONT");
		transform.FindChild ("Signin/Signin_2/Input/Label").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_INPUT");
		transform.FindChild ("Signin/Signin_2/LabelEnterPassword").GetComponent<UILabel> ().text = Language.Get ("HD_SIGN_TIT3");
	}
}
