using System;
using System.Globalization;

namespace JalriRen.Components.Helpers
{
    /// <summary>
    /// Conversions of values sent to and read from the server and the file system.
    /// </summary>
    internal static class ValueExtensions
    {
        public static Guid ToGuid(this string value) => new Guid(value);

        /// <summary>
        /// Culture-independent text, e.g. 1.5 gives "1.5" on every system.
        /// </summary>
        public static string ToStr(this object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// Case-insensitive comparison of codes.
        /// </summary>
        public static bool SameAs(this string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// "common" with ".settings" gives "common.settings".
        /// </summary>
        public static string AddExt(this string fileName, string ext) => fileName + ext;
    }
}
