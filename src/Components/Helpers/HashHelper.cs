using System.Security.Cryptography;
using System.Text;

namespace JalriRen.Components.Helpers
{
    internal static class HashHelper
    {
        /// <summary>
        /// SHA-256 of the UTF-8 text as 64 hex digits, so callers may cut a 32-character key from
        /// it.
        /// </summary>
        public static string GetHWIDHash(string value)
        {
            using (var sha = SHA256.Create())
                return Hex.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
        }
    }
}
