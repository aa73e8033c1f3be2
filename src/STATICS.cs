/*
 * Holds the signed-in user's details for the running session.
 */
public class STATICS {

	public static bool isLoggedIn;
	public static string UserId = string.Empty, Email = string.Empty, Password = string.Empty;
	public static string UserName = string.Empty, AgeGroup = string.Empty, FBID = string.Empty;
}
