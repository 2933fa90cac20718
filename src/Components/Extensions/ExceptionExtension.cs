using System;
using System.Text;

namespace JalriRen.Components.Extensions
{
    /// <summary>
    ///     Текст исключения.
    /// </summary>
    internal static class ExceptionExtension
    {
        /// <summary>
        ///     Messages of the exception and all its inner exceptions, outermost first.
        /// </summary>
        public static string GetFullMessage(Exception e)
        {
            var builder = new StringBuilder();
            for (var current = e; current != null; current = current.InnerException)
            {
                if (builder.Length > 0)
                    builder.Append(" ---> ");
                builder.Append(current.Message);
            }

            return builder.ToString();
        }
    }
}
