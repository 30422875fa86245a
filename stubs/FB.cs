// Stand-in for the Facebook SDK's FB class, not the SDK: no sign-in service is reached. Login
// signs in as the Facebook user that the host (the start or a test) has named in loginUser,
// setting IsLoggedIn and UserId; with no user named the player stays signed out, as after a
// cancelled dialog. Feed keeps the story it was given in lastFeed instead of posting it.
public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId = string.Empty;
	public static string[] lastFeed;
	public static string loginUser;

	public static void Login(string scope)
	{
		if (!string.IsNullOrEmpty(loginUser))
		{
			IsLoggedIn = true;
			UserId = loginUser;
		}
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
	                        string mediaSource, string actionName, string actionLink, string reference, object properties, object callback)
	{
		lastFeed = new string[] { toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference };
	}
}
