namespace JalriRen
{
    /// <summary>
    /// Splash picture: the WPF resource name stem, and the vendor address the Uri type is first
    /// used with.
    /// </summary>
    internal static class FieldReference
    {
        public static string Source { get; } = "Resources/splash";
        public static string Resource { get; } = "https://vendor.example/";
    }

    internal static class Formats
    {
        public const string Jpg = "jpg";
    }
}
