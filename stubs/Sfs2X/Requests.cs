// Stand-in for the SmartFoxServer 2X client (Sfs2X): the requests the game sends (Sfs2X.Requests).
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
	}

	public class ExtensionRequest : IRequest
	{
		internal string command;
		internal ISFSObject parameters;

		public ExtensionRequest(string extCmd, ISFSObject parameters)
		{
			command = extCmd;
			this.parameters = parameters;
		}
	}

	public class LoginRequest : IRequest
	{
		internal string userName;
		internal string password;
		internal string zoneName;

		public LoginRequest(string userName, string password, string zoneName)
		{
			this.userName = userName;
			this.password = password;
			this.zoneName = zoneName;
		}
	}
}
