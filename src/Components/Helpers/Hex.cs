using System;
using System.Text;

namespace JalriRen.Components.Helpers
{
    /// <summary>
    /// Converts bytes to hex text and back; two upper-case digits per byte.
    /// </summary>
    internal static class Hex
    {
        public static string ToString(byte[] bytes)
        {
            var builder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                builder.Append(b.ToString("X2"));

            return builder.ToString();
        }

        public static string FromBytes(byte[] bytes) => ToString(bytes);

        /// <summary>
        /// Throws FormatException for text of odd length or with a non-hex digit.
        /// </summary>
        public static byte[] ToBytes(string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException("hex text of odd length");

            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);

            return bytes;
        }
    }
}
