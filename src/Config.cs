/*
 * Holds the application's fixed settings: constants for the user agent, feature names,
 * resource-key prefixes, the vendor key and product keys, plus properties whose text comes from
 * StringResolver.Lookup. The static constructor runs once, before Config is first used, and
 * captures the entry assembly's version and its two-part form. The dev-environment check sits in a
 * Lazy, so the environment variable is read only on the first access to its Value.
 */
using System;
using System.Reflection;

namespace JalriRen
{
    internal static class Config
    {
        /// <summary>
        /// Evaluated once on first Value access and then cached for the process; true only when the
        /// named environment variable, lower-cased, equals the looked-up text, and false when the
        /// variable is unset because the null-conditional comparison yields null.
        /// </summary>
        public static readonly Lazy<bool> IsDevEnvironment;
        private static readonly Version _appVersion;
        private static readonly string _marketingVersion;
        /// <summary>
        /// Builds a new Guid on every read; the Guid constructor throws FormatException if the
        /// looked-up text is not in a GUID format.
        /// </summary>
        public static Guid LauncherKey { get { return new Guid(StringResolver.Lookup(5229)); } }
        public const string HttpRequestUserAgent = "Mozilla/5.0 (compatible; JalriRenClient/2.3; +https://vendor.example)";
        public const string MessageBoxExceptionCaption = "https://vendor.example/contact / support@vendor.example";
        public const string Feature_LicenceEnd = "Feature_LicenceEnd";
        public const string Feature_TrialEnd = "Feature_TrialEnd";
        /// <summary>
        /// The constant's text differs from its field name, so search for the string value, not the
        /// name, when tracing where this feature is used.
        /// </summary>
        public const string Feature_Promo = "Feature_ED23";
        /// <summary>
        /// These five constants end in an underscore and serve as prefixes: a caller appends a
        /// suffix to form the full resource key.
        /// </summary>
        public const string Res_Settings_Name_Item = "Settings_Name_Item_";
        public const string Res_Confirm_Feature_Part = "Confirm_Feature_Part_";
        public const string Res_Confirm_Feature_Part_App = "Confirm_Feature_Part_App_";
        public const string Res_Apps = "Apps_";
        public const string Error_XamlContent = "Error_XamlContent_";
        public static Version AppVersion { get { return _appVersion; } }
        public static string MarketingVersion { get { return _marketingVersion; } }
        static Config()
        {
            IsDevEnvironment = new Lazy<bool>(() =>
            {
                string value = Environment.GetEnvironmentVariable(StringResolver.Lookup(5787));
                return (value == null ? null : value.ToLower()) == StringResolver.Lookup(5763);
            });
            // GetEntryAssembly returns null when there is no managed entry point; a throw here
            // fails the type initializer, and every later access to Config then throws
            // TypeInitializationException.
            _appVersion = Assembly.GetEntryAssembly().GetName().Version;
            _marketingVersion = AppVersion.ToString(2);
        }
        /// <summary>
        /// Like the other looked-up properties, each of these calls StringResolver.Lookup again on
        /// every read rather than caching the result.
        /// </summary>
        public static string LauncherFolder { get { return StringResolver.Lookup(5506); } }
        public static string LauncherExe { get { return StringResolver.Lookup(5555); } }
        public static string OS { get { return StringResolver.Lookup(5543); } }
        public static string SoapURL { get { return StringResolver.Lookup(5599); } }
        public static string SoapLogin { get { return StringResolver.Lookup(5616); } }
        public static string SoapPassword { get { return StringResolver.Lookup(5606); } }
        public static string DownloadURL { get { return StringResolver.Lookup(5387); } }
        public static string DownloadLogin { get { return StringResolver.Lookup(5468); } }
        public static string DownloadPassword { get { return StringResolver.Lookup(5461); } }
        /// <summary>
        /// The vendor's RSA public key: it checks the server's signed replies and encrypts the
        /// session file's key material for the products.
        /// </summary>
        public const string VendorPublicKey = @"<RSAKeyValue><Modulus>ynPHqLtnWAztXPxheRv9GshN2Tsxhwuz9xEqWSxkRPHzuaXbqwXDjLKpBf2CsiXwhaGwFJi0HdCUZjL0WqrWWT4w0AnEXPqOJFGzM5nWSPJ8yvGnVkxG5h60NmfCLpXmh4YCrVaAJFfm2jBhhRzhgg9hyKa3kj4SGVKL5AIoiS8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Product keys that the command line names as "-p Analyzer" (the checker) and
        /// "-p Анализатор" (the spider); the same keys as in Apps_MainViewModel's catalogue.
        /// </summary>
        public const string ArgsAnalyzeGuid = "C72E8F9B-CB37-4A59-B302-EA34E6C6D5C4";
        public const string ArgsParserGuid = "6ED805F2-E9CF-4D30-8F3D-44EC6899BDF8";
        /// <summary>
        /// The proxy of the user's settings; null means the system's default.
        /// </summary>
        public static System.Net.IWebProxy GetServerWebProxy() => Setting.User.Proxy.WebProxy;
        /// <summary>
        /// Returns a new eleven-element array on every read, so a caller may change its copy
        /// without affecting any other caller.
        /// </summary>
        public static string[] RuCountries
        {
            get
            {
                return new[]
                {
                    StringResolver.Lookup(5498),
                    StringResolver.Lookup(5501),
                    StringResolver.Lookup(5488),
                    StringResolver.Lookup(5491),
                    StringResolver.Lookup(5494),
                    StringResolver.Lookup(5481),
                    StringResolver.Lookup(5484),
                    StringResolver.Lookup(5487),
                    StringResolver.Lookup(5474),
                    StringResolver.Lookup(5477),
                    StringResolver.Lookup(5784)
                };
            }
        }
    }
}
