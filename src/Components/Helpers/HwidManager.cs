using System;

namespace JalriRen.Components.Helpers
{
    /// <summary>
    /// Identifies this computer and user to the server without sending their names.
    /// </summary>
    internal static class HwidManager
    {
        public static string GetHash()
        {
            return HashHelper.GetHWIDHash(string.Concat(Environment.MachineName, "\\", Environment.UserName));
        }
    }
}
