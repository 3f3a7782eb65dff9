public static class HEUtils {
	/// <summary>
	/// Seconds as m:ss.
	/// </summary>
	public static string GetSecondFormatString(int seconds) {
		return string.Format ("{0}:{1:D2}", seconds / 60, seconds % 60);
	}
}
