// Stand-in of the Unity Ads namespace (UnityEngine.Advertisements). Level 12 names it in a using
// line and calls nothing in it; a namespace reaches other assemblies only through a type in it.
namespace UnityEngine.Advertisements
{
	static class Level12Using { }
}
