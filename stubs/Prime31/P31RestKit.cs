// Stand-in for Prime31's P31RestKit namespace: src only names it in a using, so it holds nothing
// but this marker.
namespace P31RestKit
{
	public static class P31RestKitMarker
	{
	}
}
