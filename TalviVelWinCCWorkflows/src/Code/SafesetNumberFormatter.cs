using System.Globalization;

namespace TalviVel.WinCC.Workflows.Code
{
    public static class SafesetNumberFormatter
    {
        public static string FormatSafesetNumber(uint safesetNumber)
        {
            return safesetNumber.ToString("N0", CultureInfo.CurrentCulture);
        }
    }
}
