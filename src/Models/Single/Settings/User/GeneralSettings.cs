/*
 * Settings group for language and for tray, taskbar and launch options, with defaults set in
 * Reset.
 */
using Newtonsoft.Json;

namespace JalriRen.Models.Single.Settings.User
{
    internal sealed class GeneralSettings : BaseSettings
    {
        public string Language { get; set; }

        public bool ShowTrayIcon { get; set; }

        /// <summary>
        /// Stored in JSON as ShowTaskbarIcon_v2, so a value saved under the plain name is not read
        /// and the property keeps its default of false.
        /// </summary>
        [JsonProperty("ShowTaskbarIcon_v2")]
        public bool ShowTaskbarIcon { get; set; }
        
        public bool LaunchWhenSystemStart { get; set; }

        public bool LaunchMinimized { get; set; }

        public bool ShowTrayHideInfo { get; set; }

        public override void Reset()
        {
            Language = string.Empty;
            ShowTaskbarIcon = false;
            ShowTrayIcon = true;
            LaunchWhenSystemStart = true;
            LaunchMinimized = true;
            ShowTrayHideInfo = true;
        }
    }
}
