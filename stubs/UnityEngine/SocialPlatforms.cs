// Stand-in for the Unity engine API (UnityEngine.SocialPlatforms): the namespace the game names; it calls nothing in it.
namespace UnityEngine.SocialPlatforms
{
	internal static class Namespace { }
}
