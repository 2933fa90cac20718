using System;
using System.Globalization;

namespace JalriRen
{
    internal static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        /// <summary>
        /// English name of a culture, e.g. "ru-RU" gives "Russian (Russia)"; text that names no
        /// culture is returned as it is.
        /// </summary>
        public static string GetDescription(this string culture)
        {
            if (string.IsNullOrEmpty(culture))
                return culture;

            try
            {
                return CultureInfo.GetCultureInfo(culture).EnglishName;
            }
            catch (CultureNotFoundException)
            {
                return culture;
            }
        }

        /// <summary>
        /// "https://host/path" gives "host/path"; text without a scheme is returned as it is.
        /// </summary>
        public static string StripProtocol(this string url)
        {
            int index = url.IndexOf("://", StringComparison.Ordinal);
            return index < 0 ? url : url.Substring(index + 3);
        }
    }

    internal static class ActionExtensions
    {
        public static void SafeInvoke(this Action action) => action?.Invoke();
    }
}
