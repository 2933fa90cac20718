/*
 * Formats OS and path text differently when any of three looked-up process names is running. The
 * process scan runs once, on the first ResolveHostPath call, and its result is cached, so
 * processes started or stopped later do not change it.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace JalriRen
{
    internal static class PlatformHelper
    {
        private static readonly string[] _parallelsProcessNames = new[]
        {
            StringResolver.Lookup(5194),
            StringResolver.Lookup(5185),
            StringResolver.Lookup(5243)
        };

        private static readonly Lazy<bool> _isParallelsMac = new Lazy<bool>(() => _parallelsProcessNames.Any(n => Process.GetProcessesByName(n).Any()));

        /// <summary>
        /// The OS version text, as ResolveHostPath gives it.
        /// </summary>
        public static string OsVersion => ResolveHostPath(Environment.OSVersion.VersionString);

        public static string ResolveHostPath(string path)
        {
            if (_isParallelsMac.Value)
            {
                // The looked-up text is used as a composite format string that receives path as
                // its only argument.
                return string.Format(StringResolver.Lookup(5211), path);
            }
            return path;
        }
    }
}
