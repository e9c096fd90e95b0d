// Stand-in for the Prime31 Utils helper: writes an object to the log.
namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			UnityEngine.Debug.Log(obj);
		}
	}
}
