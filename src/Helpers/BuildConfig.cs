namespace JalriRen.Helpers
{
    internal static class BuildConfig
    {
        /// <summary>
        /// Identifies the launcher among running programs; names its single-instance mutex.
        /// </summary>
        public static string AppGuid => "04d5771f-e5ee-41b6-add2-188de3b043b8";
    }
}
