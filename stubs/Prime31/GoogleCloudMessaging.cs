// Stand-in for the Prime31 Google Cloud Messaging plug-in (GoogleCloudMessaging, GoogleCloudMessagingManager).
// A registration succeeds only when a test has set StandIn.PushRegistrationId; events are raised at the call.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;
		public static event Action unregistrationSucceededEvent;
		public static event Action<string> unregistrationFailedEvent;
		public static event Action<Dictionary<string, object>> notificationReceivedEvent;

		internal static void register()
		{
			if (StandIn.PushRegistrationId == null)
			{
				if (registrationFailedEvent != null)
					registrationFailedEvent("no push registration");
				return;
			}
			if (registrationSucceededEvent != null)
				registrationSucceededEvent(StandIn.PushRegistrationId);
		}

		internal static void clear()
		{
			registrationSucceededEvent = null;
			registrationFailedEvent = null;
			unregistrationSucceededEvent = null;
			unregistrationFailedEvent = null;
			notificationReceivedEvent = null;
		}
	}

	public static class GoogleCloudMessaging
	{
		// No notification ever opens the app here.
		public static void checkForNotifications()
		{
		}

		public static void register(string gcmSenderId)
		{
			GoogleCloudMessagingManager.register();
		}
	}
}
