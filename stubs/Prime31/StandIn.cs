// Stand-in control for the Prime31 Facebook, Twitter and Google Cloud Messaging plug-ins:
// by default every sign-in and push registration is refused; a test sets an account here.
using System.Collections.Generic;

namespace Prime31
{
	public static class StandIn
	{
		// A post or status update made through a plug-in.
		public class Post
		{
			public string Message;
			public byte[] Image;
		}

		// E-mail of the Facebook account; null means Facebook logins fail.
		public static string FacebookEmail;

		// Name of the Twitter account; null means Twitter logins fail.
		public static string TwitterUser;

		// Id handed out by a push registration; null means registrations fail.
		public static string PushRegistrationId;

		// Graph paths requested through Facebook.instance.graphRequest.
		public static readonly List<string> FacebookGraphRequests = new List<string>();

		// Images posted through Facebook.instance.postImage.
		public static readonly List<Post> FacebookPosts = new List<Post>();

		// Status updates sent through TwitterAndroid.postStatusUpdate.
		public static readonly List<Post> TwitterStatusUpdates = new List<Post>();

		// Back to refusing everything, records emptied, event subscribers dropped.
		public static void Reset()
		{
			FacebookEmail = null;
			TwitterUser = null;
			PushRegistrationId = null;
			FacebookGraphRequests.Clear();
			FacebookPosts.Clear();
			TwitterStatusUpdates.Clear();
			FacebookAndroid.sessionOpen = false;
			FacebookManager.clear();
			TwitterAndroid.loggedIn = false;
			TwitterManager.clear();
			GoogleCloudMessagingManager.clear();
		}
	}
}
