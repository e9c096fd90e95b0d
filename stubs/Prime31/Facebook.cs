// Stand-in for the Prime31 Facebook plug-in (FacebookAndroid, FacebookManager, Facebook).
// Logins succeed only when a test has set StandIn.FacebookEmail; events are raised at the call.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void login()
		{
			if (StandIn.FacebookEmail == null)
			{
				if (loginFailedEvent != null)
					loginFailedEvent(new P31Error("no Facebook account"));
				return;
			}
			FacebookAndroid.sessionOpen = true;
			if (sessionOpenedEvent != null)
				sessionOpenedEvent();
		}

		internal static void clear()
		{
			sessionOpenedEvent = null;
			loginFailedEvent = null;
		}
	}

	public static class FacebookAndroid
	{
		internal static bool sessionOpen;

		/// <summary>
		/// Does nothing here, whereas the plug-in sets up the Facebook SDK with this call.
		/// </summary>
		public static void init(bool printDebugLogs)
		{
		}

		/// <summary>
		/// The permissions are ignored, so read and publish logins act alike here, whereas the
		/// plug-in asks the user to grant the permissions named.
		/// </summary>
		public static void loginWithReadPermissions(string[] permissions)
		{
			FacebookManager.login();
		}

		public static void loginWithPublishPermissions(string[] permissions)
		{
			FacebookManager.login();
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		// Answers "me?fields=email" with the account's e-mail; other paths get an error.
		public void graphRequest(string graphPath, HTTPVerb verb, Action<string, object> completionHandler)
		{
			StandIn.FacebookGraphRequests.Add(graphPath);
			if (!FacebookAndroid.sessionOpen)
			{
				completionHandler("no Facebook session", null);
				return;
			}
			if (graphPath != "me?fields=email")
			{
				completionHandler("no answer for " + graphPath, null);
				return;
			}
			Dictionary<string, object> result = new Dictionary<string, object>();
			result["email"] = StandIn.FacebookEmail;
			completionHandler(null, result);
		}

		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			if (!FacebookAndroid.sessionOpen)
			{
				completionHandler("no Facebook session", null);
				return;
			}
			StandIn.FacebookPosts.Add(new StandIn.Post { Message = message, Image = image });
			completionHandler(null, new Dictionary<string, object>());
		}
	}
}
