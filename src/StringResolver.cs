using System.Configuration;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Gives the value that the program's own settings file (App.config, appSettings) holds under an
/// id; an id without an entry gives an empty string.
/// </summary>
internal static class StringResolver
{
    private static readonly KeyValueConfigurationCollection _settings =
        ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).AppSettings.Settings;

    public static string Lookup(int id)
    {
        return _settings[id.ToString(CultureInfo.InvariantCulture)]?.Value ?? string.Empty;
    }
}
