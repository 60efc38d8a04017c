/*
 * Shortens text for display, preferring to cut at a word boundary.
 */
namespace TalneTra.Maui.Helper
{
	public static class SharedHelper
	{
        public static string TruncateString(string input, int maxLength)
        {
            if (input.Length <= maxLength)
            {
                return input;
            }

            // Searches backward from index maxLength: "hello world again" with 8 finds the space
            // at 5 and gives "hello...".
            int lastSpaceIndex = input.LastIndexOf(' ', maxLength);
            if (lastSpaceIndex != -1)
            {
                return input.Substring(0, lastSpaceIndex) + "...";
            }
            else
            {
                // With no space, the cut is hard, so ("abcdefghij", 4) gives "abcd...".
                return input.Substring(0, maxLength) + "...";
            }
        }
    }
}
