// Stand-in for three libraries that the scripts import with `using` but take nothing from: UnityMVC, SimpleJSON
// and the old SmartFoxClientAPI.Data. A namespace only exists for `using` once it holds a type, so each holds one
// internal placeholder type that nothing uses.
namespace UnityMVC
{
	internal class NamespacePlaceholder
	{
	}
}

namespace SimpleJSON
{
	internal class NamespacePlaceholder
	{
	}
}

namespace SmartFoxClientAPI.Data
{
	internal class NamespacePlaceholder
	{
	}
}
