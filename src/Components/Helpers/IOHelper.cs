using System;
using System.IO;

namespace JalriRen.Components.Helpers
{
    internal static class IOHelper
    {
        /// <summary>
        /// Deletes the folder with everything in it; a missing folder is no error.
        /// </summary>
        public static void DeleteDirectoryIfExists(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        public static void RemoveFile(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Like DeleteDirectoryIfExists, but a folder that can't be removed is left without an
        /// error.
        /// </summary>
        public static void TryRemove(string path)
        {
            try
            {
                DeleteDirectoryIfExists(path);
            }
            catch (Exception)
            {
                // skip
            }
        }
    }
}
