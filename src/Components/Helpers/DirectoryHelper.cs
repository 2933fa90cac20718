/*
 * Joins a folder and a file name into one path; a rooted file name replaces the folder.
 */
using System.IO;

namespace JalriRen.Components.Helpers
{
    internal static class DirectoryHelper
    {
        public static string CombinePath(string folder, string fileName)
        {
            return Path.Combine(folder, fileName);
        }
    }
}
