// Stand-in for the SmartFoxServer 2X client (Sfs2X): the connection settings read by SmartFox.LoadConfig (Sfs2X.Util).
namespace Sfs2X.Util
{
	public class ConfigData
	{
		public string Host { get; set; }
		public int Port { get; set; }
		public string Zone { get; set; }
	}
}
