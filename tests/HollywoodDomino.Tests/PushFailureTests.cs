// Job 18: a refused push registration is logged.
using System;
using System.IO;
using Xunit;

public class PushFailureTests : HostTest
{
	[Fact]
	public void ARefusedPushRegistrationIsLogged()
	{
		Scene.Connect();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Scene.Answer("checkpass", ResultsTests.Sfs("resp", 1, "id", 7)); }
		finally { Console.SetOut(console); }
		Assert.Contains("registrationFailedEvent: no push registration", log.ToString());
	}
}
