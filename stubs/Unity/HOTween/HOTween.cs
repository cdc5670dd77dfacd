// Stand-in for HOTween (Holoville's tweening library): the scripts import its namespace and use
// nothing from it; this marks the namespace.
namespace Holoville.HOTween
{
	internal static class HOTweenNamespace
	{
		internal const string Name = "Holoville.HOTween";
	}
}
