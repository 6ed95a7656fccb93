// Stand-in for Audience Network's AudienceNetwork.Utility namespace, which the game imports without using a member of it.
namespace AudienceNetwork.Utility
{
	public static class AdUtility { }
}
