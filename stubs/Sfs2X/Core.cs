// Stand-in for the SmartFoxServer 2X client (Sfs2X): the event types the game listens to (Sfs2X.Core).
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		private string type;
		private Hashtable parameters;

		public BaseEvent(string type, Hashtable args)
		{
			this.type = type;
			parameters = args != null ? args : new Hashtable();
		}

		public string Type { get { return type; } }

		// Read by key, e.g. "success", "cmd", "params", "errorCode", "errorMessage"; a missing key gives null.
		public IDictionary Params { get { return parameters; } }
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string CONFIG_LOAD_SUCCESS = "configLoadSuccess";
		public const string CONFIG_LOAD_FAILURE = "configLoadFailure";

		public SFSEvent(string type, Hashtable args) : base(type, args)
		{
		}
	}
}
