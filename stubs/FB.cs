// Stand-in for the Facebook SDK's FB class, not the SDK: no sign-in service is reached. The
// player is signed out unless the host signs in by setting IsLoggedIn and UserId; Feed keeps the
// story it was given in lastFeed instead of posting it.
public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId = string.Empty;
	public static string[] lastFeed;

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
	                        string mediaSource, string actionName, string actionLink, string reference, object properties, object callback)
	{
		lastFeed = new string[] { toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference };
	}
}
