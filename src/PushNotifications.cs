// The game's own push-notification helper: ties this device's Parse installation to the current Parse user.
using Parse;

public static class PushNotifications
{
	public static void UpdateInstallation()
	{
		ParseUser user = ParseUser.CurrentUser;
		if (user == null) return;

		ParseInstallation installation = ParseInstallation.CurrentInstallation;
		installation["user"] = user;
		installation.SaveAsync();
	}
}
