// Job 18: push registration after a sign-in; pausing and quitting the application.
using System.IO;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class PushTests : HostTest
{
	[Theory]
	[InlineData("reg-1")]
	[InlineData(null)]
	public void ASignInRegistersForPushAndTheIdIsStoredAndSent(string regId)
	{
		// With an id, a successful checkpass (resp 1, id 7) stores it in pushId and sends
		// registerpush with regid and usid 7. With null, pushId reads "" and no registerpush is
		// sent.
		Prime31.StandIn.PushRegistrationId = regId;
		Scene.Connect();
		Scene.Answer("checkpass", Scene.Sfs("resp", 1, "id", 7));
		// When nothing was sent, the empty object stands in, and the test expects it to read regid
		// null and usid 0.
		ISFSObject sent = ServerStandIn.Last("registerpush") ?? new SFSObject();
		Assert.Equal(new object[] { regId ?? "", regId, regId == null ? 0 : 7 }, new object[] { PlayerPrefs.GetString("pushId"), sent.GetUtfString("regid"), sent.GetInt("usid") });
	}

	// a pause saves and quits unless a Facebook sign-in is under way; quitting disconnects
	[Theory]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	[InlineData(false, false, false)]
	public void PauseAndQuit(bool paused, bool signingIn, bool quits)
	{
		// A pause while no sign-in is loading requests a quit and writes PlayerPrefs.txt under
		// persistentDataPath. A pause during sign-in, or an unpause, does neither. In all three
		// cases, quitting disconnects.
		SmartFoxConnection connection = Scene.Connect();
		GameObject.Find("Player").GetComponent<PlayerInfo>().SetIsLoading(signingIn);
		Host.SendApplicationPause(paused);
		Assert.Equal(quits, Host.QuitRequested);
		Assert.Equal(quits, File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Host.SendApplicationQuit();
		Assert.False(connection.getSmartFox().IsConnected);
	}
}
