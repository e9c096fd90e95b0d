// Stand-in for the Prime31 HTTPVerb enum used by Facebook graph requests.
namespace Prime31
{
	public enum HTTPVerb
	{
		GET
	}
}
