// Numbers as the menus and high scores show them: thousands separated by commas (12,345).
public static class NumberHelper {
	public static string NumberFormat(int number) {
		// The invariant culture keeps commas whatever the system locale is.
		return number.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}
}
