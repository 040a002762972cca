// The bridge to Google's services on the device (Firebase Cloud Messaging, the advertising id).
public static class FCMBridge
{
	// The device's advertising id; this device has no Google services, so its own unique id stands for it
	public static string GetGoogleAdId()
	{
		return DeviceUniqueIdentifier.Get();
	}

	// A push message has come (its data as JSON): the server's scheduled tasks come this way
	public static void OnMessageReceived(string message)
	{
		ScheduledTasks.TryProcessTasks(message);
	}
}
