// Stand-ins for the two plug-in namespaces that ILevel.cs imports and does not use. A namespace is
// seen from another assembly only through a type in it, so each holds one internal placeholder.
namespace P31RestKit
{
	internal class Placeholder
	{
	}
}

namespace I2.Loc
{
	internal class Placeholder
	{
	}
}
