// Job 2: sign in, from SigninController.Start, LanguageChange and the click scripts on the signin scene.
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class SigninTests : HostTest
{
	const string PanelPath = "UI Intro/Camera/Anchor/Panel";

	// the signin scene's objects that SigninController, LanguageChange and the click scripts look up
	static void BuildSignin()
	{
		// The pop-up prefab is registered so that warnings and the welcome can be shown under
		// PrefabVentanaNotificacion.
		Scene.PopUpPrefab();
		GameObject panel = Scene.Path(PanelPath);
		Scene.On<UIPanel>(panel);
		Animation anim = Scene.On<Animation>(panel, "Language");
		foreach (string clip in new[] { "start", "show", "hide" })
			anim.AddClip(new AnimationClip { length = 1f }, clip);
		for (int i = 0; i < 4; i++)
			Scene.On<OnLangClick>(panel, "Language/Lang_" + i);
		UILabel title = Scene.On<UILabel>(panel, "Language/Titulo");
		title.text = "Language";
		// LanguageChange is handed the same label it sits on, which the title-cycle test reads.
		Scene.On<LanguageChange>(panel, "Language/Titulo").titulo = title;
		Scene.Child(panel, "Fondo/Movil/Posicionador_cortina_dcha");
		Scene.Child(panel, "Signin/Fondo");
		Scene.Child(panel, "PrefabVentanaNotificacion");
		foreach (string label in new[] { "Signin_0/ButtonEmail/Label", "Signin_0/ButtonFB/Label", "Signin_0/Label",
			"Signin_1/LabelEnterEmail", "Signin_1/ButtonEmail/Label", "Signin_1/Input/Label", "Signin_1/LabelNewAccountTxt",
			"Signin_2/ButtonEmail/Label", "Signin_2/ButtonPasswordForgotten/LabelPasswordForgotten", "Signin_2/Input/Label",
			"Signin_2/LabelEnterPassword" })
			Scene.On<UILabel>(panel, "Signin/" + label);
		Scene.On<OnEnterByMailClick>(panel, "Signin/Signin_0/ButtonEmail");
		Scene.On<OnEnterByFaceClick>(panel, "Signin/Signin_0/ButtonFB");
		Scene.On<OnSendNewMailClick>(panel, "Signin/Signin_1/ButtonEmail");
		Scene.On<OnCheckPasswordClick>(panel, "Signin/Signin_2/ButtonEmail");
		Scene.On<OnForgotPasswordClick>(panel, "Signin/Signin_2/ButtonPasswordForgotten");
		Scene.On<UIButton>(panel, "Signin/Signin_2/ButtonPasswordForgotten");
		for (int i = 0; i < 3; i++)
			Scene.Child(panel, "Signin/Signin_" + i).SetActive(false);
		// SigninController is added last, after everything it looks up exists.
		Scene.On<SigninController>(panel);
	}

	// the intro's leftovers, then the signin level; a stored language skips the language choice
	static void LoadSignin(string storedLanguage)
	{
		// The connection and Player come first, and the language is stored before Load, so the
		// controller's Start finds them. A stored language needs 5 s to reach Signin_0; without
		// one, 2 s leaves the language choice showing.
		Scene.Connect();
		if (storedLanguage != null) PlayerPrefs.SetString("language", storedLanguage);
		Scene.Load("signin", BuildSignin);
		Host.Run(storedLanguage != null ? 5f : 2f);
	}

	/// <summary>
	/// Transform.Find also reaches inactive children, so hidden screens can be checked and clicked.
	/// </summary>
	static GameObject Obj(string path) { return GameObject.Find("/" + PanelPath).transform.Find(path).gameObject; }
	static UILabel Label(string path) { return Obj(path).GetComponent<UILabel>(); }
	/// <summary>
	/// The message is sent directly, so no frame runs, unlike NewGameScene.Click.
	/// </summary>
	static void Click(string path) { Obj(path).SendMessage("OnClick"); }
	static string PopUp() { return Scene.PopUpText(PanelPath + "/PrefabVentanaNotificacion"); }

	// from the Facebook-or-e-mail choice to the password screen
	static void EnterMail(string mail)
	{
		// Five seconds after each click lets the screen transition finish before the next input.
		Click("Signin/Signin_0/ButtonEmail");
		Host.Run(5f);
		Label("Signin/Signin_1/Input/Label").text = mail;
		Click("Signin/Signin_1/ButtonEmail");
		Host.Run(5f);
	}

	static ISFSObject Resp(int resp)
	{
		ISFSObject answer = new SFSObject();
		answer.PutInt("resp", resp);
		return answer;
	}

	[Fact]
	public void APlayerChoosesALanguageSignsInByMailAndReachesTheUserMenu()
	{
		// The push id is set before sign-in, so the success answer can send registerpush with it.
		Prime31.StandIn.PushRegistrationId = "reg-1";
		LoadSignin(null);
		Assert.True(Obj("Language").activeSelf);
		Click("Language/Lang_1");
		Host.Run(6f);
		EnterMail("ana@mail.com");
		Label("Signin/Signin_2/Input/Label").text = "secret";
		Click("Signin/Signin_2/ButtonEmail");
		Assert.Equal("ana@mail.com", ServerStandIn.Last("checkpass").GetUtfString("mail"));
		Assert.Equal("secret", ServerStandIn.Last("checkpass").GetUtfString("pass"));

		ISFSObject answer = Resp(1);
		answer.PutInt("id", 7);
		answer.PutUtfString("name", "Ana");
		Scene.Answer("checkpass", answer);
		Assert.Equal("userMenu", Application.loadedLevelName);
		Assert.Equal(7, PlayerPrefs.GetInt("playId"));
		Assert.Equal("Ana", PlayerPrefs.GetString("playName"));
		// The stored identifier is the MD5 of the player id "7", the device's unique id and a
		// fixed suffix, joined in that order.
		Assert.Equal(MD5Test.Md5Sum("7" + SystemInfo.deviceUniqueIdentifier + "DEVICE_ID_SALT_PLACEHOLDER"), PlayerPrefs.GetString("deviceIdentifier"));
		Assert.Equal(1, PlayerPrefs.GetInt("cnfgNotifi"));
		Assert.Equal(1, PlayerPrefs.GetInt("cnfgSonido"));
		Assert.Equal("reg-1", ServerStandIn.Last("registerpush").GetUtfString("regid"));
		Assert.Equal(7, ServerStandIn.Last("reassign").GetInt("idUsuario"));
	}

	[Fact]
	public void WithAStoredLanguageStartShowsTheFacebookOrMailChoiceInThatLanguage()
	{
		LoadSignin("FR");
		Assert.False(Obj("Language").activeSelf);
		Assert.True(Obj("Signin/Signin_0").activeInHierarchy);
		Assert.Equal("Se connecter par e-mail", Label("Signin/Signin_0/ButtonEmail/Label").text);
	}

	[Fact]
	public void TheLanguageTitleCyclesThroughTheFourLanguages()
	{
		LoadSignin(null);
		UILabel title = Label("Language/Titulo");
		List<string> seen = new List<string> { title.text };
		// Runs 360 frames and records only changes of text, so each entry in the list is a new
		// title. The first five show the cycle wrapping back to its start.
		for (int frame = 0; frame < 12 * 30; frame++)
		{
			Host.RunFrame();
			if (title.text != seen[seen.Count - 1]) seen.Add(title.text);
		}
		Assert.Equal(new[] { "Idioma", "Langue", "Hizkuntza", "Language", "Idioma" }, seen.GetRange(0, 5));
	}

	[Theory]
	[InlineData(0, "EN", "Sign in with email", "Welcome to Hollywood Domino!")]
	[InlineData(1, "ES", "Entrar con correo", "¡Bienvenido a Hollywood Domino!")]
	[InlineData(2, "FR", "Se connecter par e-mail", "Bienvenue dans Hollywood Domino !")]
	[InlineData(3, "EU", "Sartu posta elektronikoz", "Ongi etorri Hollywood Domino-ra!")]
	public void ALanguageButtonStoresItsLanguageRelabelsAndWelcomes(int index, string code, string mailButton, string welcome)
	{
		LoadSignin(null);
		// The button works on its own frame: the language is stored, the labels are relabelled and
		// the welcome is shown at once. The 6 s wait then lets the language panel hide and
		// Signin_0 appear.
		Click("Language/Lang_" + index);
		Assert.Equal(code, PlayerPrefs.GetString("language"));
		Assert.Equal(mailButton, Label("Signin/Signin_0/ButtonEmail/Label").text);
		Assert.Equal(welcome, PopUp());
		Host.Run(6f);
		Assert.False(Obj("Language").activeSelf);
		Assert.True(Obj("Signin/Signin_0").activeInHierarchy);
	}

	[Theory]
	[InlineData("ana.mail.com", false)]
	[InlineData("ana@mail.com", true)]
	public void OnlyAnAddressWithAnAtSignIsSentAndLeadsToThePassword(string mail, bool sent)
	{
		LoadSignin("FR");
		EnterMail(mail);
		// Without an @ nothing is sent and Signin_2 stays hidden. With one, sendmail carries the
		// address and the stored language.
		ISFSObject request = ServerStandIn.Last("sendmail");
		Assert.Equal(sent, request != null);
		Assert.Equal(sent, Obj("Signin/Signin_2").activeSelf);
		if (!sent) return;
		Assert.Equal(mail, request.GetUtfString("mail"));
		Assert.Equal("FR", request.GetUtfString("lang"));
	}

	[Theory]
	[InlineData(1, "We have sent you an email with your password.")]
	[InlineData(0, "The email could not be sent. Please try again.")]
	public void TheSendmailAnswerTellsWhetherTheMailWasSent(int resp, string text)
	{
		LoadSignin("EN");
		EnterMail("ana@mail.com");
		Scene.Answer("sendmail", Resp(resp));
		Assert.Equal(text, PopUp());
	}

	[Fact]
	public void AWrongPasswordShowsTheWarningAndStays()
	{
		LoadSignin("EN");
		EnterMail("ana@mail.com");
		// The password is never typed; the resp 0 answer alone brings the warning, and no id is
		// stored and no reassign is sent.
		Click("Signin/Signin_2/ButtonEmail");
		Scene.Answer("checkpass", Resp(0));
		Assert.Equal("Wrong password.", PopUp());
		Assert.Equal("signin", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("playId"));
		Assert.Null(ServerStandIn.Last("reassign"));
	}

	[Fact]
	public void AForgottenPasswordIsAskedForInTheChosenLanguageAndItsButtonDisabled()
	{
		LoadSignin("ES");
		EnterMail("ana@mail.com");
		Click("Signin/Signin_2/ButtonPasswordForgotten");
		// The request carries the stored language, ES, and the button's label becomes a message in
		// that language.
		Assert.Equal("ana@mail.com", ServerStandIn.Last("forgetpass").GetUtfString("mail"));
		Assert.Equal("ES", ServerStandIn.Last("forgetpass").GetUtfString("lang"));
		Assert.Equal("Te hemos enviado una nueva contraseña por correo.", Label("Signin/Signin_2/ButtonPasswordForgotten/LabelPasswordForgotten").text);
		Assert.False(Obj("Signin/Signin_2/ButtonPasswordForgotten").GetComponent<UIButton>().enabled);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("ana@facebook.com")]
	public void FacebookSignInCreatesThePlayerOnlyWithAnAccount(string email)
	{
		LoadSignin("EN");
		Prime31.StandIn.FacebookEmail = email;
		// Console output is captured to look for the failure line, and it is restored in finally
		// so later tests print normally even if the click throws.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try { Click("Signin/Signin_0/ButtonFB"); Host.Run(1f); }
		finally { Console.SetOut(console); }
		ISFSObject request = ServerStandIn.Last("createplayer");
		// createplayer is sent only when the Facebook answer has an email; with none, the failure
		// is logged instead.
		Assert.Equal(email, request == null ? null : request.GetUtfString("mail"));
		Assert.Equal(email == null, log.ToString().Contains("Facebook login failed"));
	}
}
