// Stand-in for the Prime31 Twitter plug-in (TwitterAndroid, TwitterManager).
// Logins succeed only when a test has set StandIn.TwitterUser; events are raised at the call.
using System;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;

		internal static void login()
		{
			if (StandIn.TwitterUser == null)
			{
				if (loginFailedEvent != null)
					loginFailedEvent("no Twitter account");
				return;
			}
			TwitterAndroid.loggedIn = true;
			if (loginSucceededEvent != null)
				loginSucceededEvent(StandIn.TwitterUser);
		}

		internal static void clear()
		{
			loginSucceededEvent = null;
			loginFailedEvent = null;
		}
	}

	public static class TwitterAndroid
	{
		internal static bool loggedIn;

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
		}

		public static void showLoginDialog(bool useExternalBrowser)
		{
			TwitterManager.login();
		}

		// Recorded only once logged in; otherwise dropped.
		public static void postStatusUpdate(string status, byte[] image)
		{
			if (!loggedIn)
				return;
			StandIn.TwitterStatusUpdates.Add(new StandIn.Post { Message = status, Image = image });
		}
	}
}
