/*
 * Maps a module or view-model name and a command handler name to a GA4 event name, using a CSV
 * event table embedded as a resource that is parsed once, on first lookup. It also builds the
 * other values a GA4 hit needs: client and session ids from cryptographic random digits, an OS
 * name, a timestamp and an environment flag. GetName strips class and handler suffixes, joins the
 * two parts into a "category|action" key and looks that key up in the lazily loaded dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace JalriRen._modules.AppAnalytics
{
    static class GA4_AppHelper
    {
        /// <summary>
        /// The table is parsed on the first use of Value, and later calls reuse the same
        /// dictionary.
        /// </summary>
        private static readonly Lazy<Dictionary<string, string>> _nameMap
            = new Lazy<Dictionary<string, string>>(LoadNamesMap);

        public static readonly Lazy<string> SoapHost = new Lazy<string>(() => WebUtils.GetWwwPrefix(new Uri(Config.SoapURL).Host));
        /// <summary>
        /// An unset variable gives null, which never equals "TEST"; ToUpper makes the match
        /// case-insensitive, so "test" also counts.
        /// </summary>
        public static readonly Lazy<bool> IsTestEnvironment = new Lazy<bool>(() => Environment.GetEnvironmentVariable("SELVIVIA_ENV")?.ToUpper()=="TEST");

        public static string GetName(string module, string command)
        {
            // Only the first matching suffix is cut, so "MainViewModel" becomes "Main", not
            // "MainView"; a name with none of these suffixes throws. A command handler's name
            // (BaseViewModel.LogAnalyticsEvent() passes its caller's) stands for its command.
            module = RemoveSuffix(module, "Module", "ViewModel", "Model");
            command = RemoveSuffix(command, "Command", "_Execute_EventHandler", "_Execute");

            string key = GetMapKey(module, command);
            string name;
            // A row that is in the table but has an empty GA4 name is treated as unmapped and
            // throws the same way.
            if (!_nameMap.Value.TryGetValue(key, out name) || string.IsNullOrEmpty(name))
            {
                throw new Exception($"category: '{module}' & action: '{command}' is not mapped in the spreadsheet 'Event map'");
            }

            return name;
        }


        /// <summary>
        /// GA4 parameter name for the value logged with an event: the type name of an enum value
        /// (e.g. "AppType"), "label" for any other value, null when there is none.
        /// </summary>
        public static string GetLabelName(object parameter)
            => parameter == null ? null : parameter is Enum ? parameter.GetType().Name : "label";


        public static OsModel GetOsModel(JalriRen.Services.Single.Common.IDeviceService deviceService)
        {
            var os = deviceService.GetDeviceModel();

            // Trim only removes outer whitespace, while inner spaces and dots become underscores,
            // so "Windows" and "10.0 Pro" give "Windows-10_0_Pro".
            return new OsModel
            {
                Name = $"{os.Os}-{os.OsName}".Trim()
                    .Replace(' ', '_')
                    .Replace('.', '_'),
            };
        }


        /// <returns>String in format "1062627411.1572956692"</returns>
        public static string CreateClientId()
            => $"{GetRandom10Numbers()}.{GetRandom10Numbers()}";


        /// <returns>String in format "201911284470394328"</returns>
        public static string CreateSessionId()
            => $"{DateTime.UtcNow.ToString("yyyyMMdd")}{GetRandom10Numbers()}";

        /// <summary>
        /// Multiplying by ten million and then dividing by ten scales the value by one million in
        /// total.
        /// </summary>
        public static long GetTimestampMicros() => (UnixEpoch.TimeWeb*10_000_000L)/10L;



        #region  helpers

        private static Dictionary<string, string> LoadNamesMap()
        {
            // The category carries over between rows: a row with an empty Category belongs to the
            // last category seen, so a category need only be written on its first row.
            string currentCategory = "";
            var result = new Dictionary<string, string>();

            using (var reader
                = new StringReader(Properties.Resources.la_ga4_events_map))
            { using (var parser
                = new CsvReader(reader))
            {
                parser.Configuration.RegisterClassMap<EventConfigRowMap>();
                parser.Configuration.Delimiter = ",";
                
                while (parser.Read())
                {
                    var record = parser.GetRecord<EventConfigRow>();

                    if (!string.IsNullOrEmpty(record.Category))
                        currentCategory = record.Category;
                    
                    // Rows without an Action, such as category headings, add nothing. An action
                    // that appears before any category makes GetMapKey throw, and a repeated
                    // category and action pair makes Add throw.
                    if (!string.IsNullOrEmpty(record.Action))
                    {
                        string key = GetMapKey(currentCategory, record.Action);
                        result.Add(key, record.GA4_Name);
                    }
                }
            } }

            return result;
        }


        private static string GetMapKey(string category, string action)
        {
            if (string.IsNullOrEmpty(category)) throw new ArgumentException(nameof(category));
            if (string.IsNullOrEmpty(action)) throw new ArgumentException(nameof(action));

            return $"{category}|{action}";
        }


        /// <param name="suffixes">Например, "ViewModel", "Model", "Command" и т.п. Часть имени класса, по которой можно отрезать окончание.</param>
        private static string RemoveSuffix(string name, params string[] suffixes)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException(nameof(name));
            if (suffixes==null || suffixes.Length==0) throw new ArgumentException(nameof(suffixes));

            // The loop has no condition: each pass either returns on a match or throws after the
            // last suffix, so suffixes are tried strictly in the given order.
            for (int i = 0;; i++)
            {
                string suffix = suffixes[i];

                if (name.EndsWith(suffix))
                {
                    // Underscores left at either end are trimmed, so "Save_Execute" with suffix
                    // "_Execute" gives "Save", and "Open_Command" gives "Open".
                    return name.Substring(0, name.Length - suffix.Length).Trim('_');
                }

                if (i+1 >= suffixes.Length)
                {
                    throw new ArgumentException("name = " + name);
                }
            }
        }


        private static string GetRandom10Numbers()
        {
            // The random long can be negative, hence the absolute value; only its first ten
            // decimal digits are kept.
            long number = Math.Abs(GetRandomNumber());
            return $"{number}"
                .Substring(0, 10);
        }


        private static long GetRandomNumber()
        {
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] _uint64Buffer = new byte[sizeof(ulong)];

                rng.GetBytes(_uint64Buffer);

                return BitConverter.ToInt64(_uint64Buffer, 0);
            }
        }


        /// <summary>
        /// Binds the CSV header names, including "GA4 name" with its space, to the row properties.
        /// </summary>
        private sealed class EventConfigRowMap : ClassMap<EventConfigRow>
        {
            public EventConfigRowMap()
            {
                Map(m => m.Category).Name("Category");
                Map(m => m.Action).Name("Action");
                Map(m => m.GA4_Name).Name("GA4 name");
            }
        }

        sealed class EventConfigRow
        {
            public string Category { get; set; }
            public string Action { get; set; }
            public string GA4_Name { get; set; }
        }

        internal sealed class OsModel
        {
            public string Name { get; set; }
        }
        
        #endregion
    }
}
