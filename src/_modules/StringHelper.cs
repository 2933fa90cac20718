/*
 * Extension helpers that collapse whitespace, split text into words on runs of punctuation, and
 * cut strings to a length.
 */
using System.Linq;
using System.Text.RegularExpressions;
using static System.Text.RegularExpressions.Regex;
using static System.Text.RegularExpressions.RegexOptions;

namespace JalriRen._modules
{
    internal static class StringHelper
    {
        public static readonly Regex SpaceRegex = new Regex(@"\s+", Compiled);

        public static readonly Regex WordSplitRegex = new Regex(@"[!""#$%&\’()*+,\-./:;<=>?@\[\\\]^_`{|}~№™–—§«»′″·]+", Compiled);

        public static string NormalizeSpaces(this string str)
        {
            // Null or whitespace-only input is returned unchanged; otherwise "  a \t b " becomes
            // "a b".
            return string.IsNullOrWhiteSpace(str) ? str : SpaceRegex.Replace(str, " ").Trim();
        }

        public static string[] SplitWords(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return new string[0];
            }

            // Whitespace does not split here, so "don't stop-now" gives "don't stop" and "now".
            // Quote marks are then trimmed from each piece, and blank pieces are dropped.
            return WordSplitRegex.Split(str).Select(s => s.Trim('\'', '’')).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
        }

        /// <summary>
        /// Null passes through unchanged. A negative maxLength on a non-null string makes Substring
        /// throw.
        /// </summary>
        public static string Truncate(this string str, int maxLength)
        {
            return
                str == null ||
                str.Length <= maxLength
                    ? str
                    : str.Substring(0, maxLength);
        }
    }
}
