// Stand-in for the Prime31 P31Error: the error handed to a failed Facebook login.
namespace Prime31
{
	public class P31Error
	{
		private readonly string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}
