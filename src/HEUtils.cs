public static class HEUtils {
	/// <summary>
	/// Seconds as m:ss, or as h:mm:ss from an hour up.
	/// </summary>
	public static string GetSecondFormatString(int seconds) {
		if (seconds >= 3600) {
			return string.Format ("{0}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
		}
		return string.Format ("{0}:{1:D2}", seconds / 60, seconds % 60);
	}
}
