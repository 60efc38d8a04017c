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

            int lastSpaceIndex = input.LastIndexOf(' ', maxLength);
            if (lastSpaceIndex != -1)
            {
                return input.Substring(0, lastSpaceIndex) + "...";
            }
            else
            {
                return input.Substring(0, maxLength) + "...";
            }
        }

    }
}
