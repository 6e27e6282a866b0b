/*
 * Formats numbers for display with the invariant culture, so the grouping does not change with the
 * device's locale.
 */
using System.Globalization;

namespace GlobalData
{
    public static class TextUtilities
    {
        /// <summary>
        /// Groups the thousands: 1500 gives "1,500".
        /// </summary>
        public static string NumberStandardization(int number)
        {
            // N0 shows no decimals and keeps the sign: -1500 gives "-1,500".
            return number.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
