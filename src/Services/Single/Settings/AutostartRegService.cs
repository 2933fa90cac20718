/*
 * Adds or removes the current user's Windows Run entry, so the app starts at logon as the general
 * user settings say. The settings object is captured in the constructor, and its flags are read
 * again on each ApplyLaunchSettings call.
 */
using Microsoft.Win32;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Services.Single.Common;
using System.IO;
using System.Reflection;

namespace JalriRen.Services.Single.Settings {

    internal sealed class AutostartRegService : IAutostartRegService {

        private readonly IPathService _pathService;
        private readonly GeneralSettings _generalSettings;

        public AutostartRegService(IPathService pathService) {
            _pathService = pathService;
            _generalSettings = Setting.User.General;
        }

        public void ApplyLaunchSettings() {
            // Any exception is swallowed, and the entry is then simply left unchanged. This
            // includes a null key when the Run subkey can't be opened.
            try {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true)) {
                    if (_generalSettings.LaunchWhenSystemStart) {
                        // A separate executable under the app path is preferred; the entry
                        // assembly's own location is used only when that file is missing.
                        string path = _pathService.GetAppPath("_s_pcl", "PNpcl.exe");

                        if (!File.Exists(path)) {
                            path = Assembly.GetEntryAssembly().Location;
                        }

                        // Quoting keeps a path with spaces as one token; the -m switch is appended
                        // after the closing quote.
                        path = "\"" + path + "\"";

                        if (_generalSettings.LaunchMinimized) {
                            path = path + " -m";
                        }

                        key.SetValue("_s_pcl", path);
                    } else {
                        // Passing false means a missing value is not an error, so turning
                        // autostart off twice is harmless.
                        key.DeleteValue("_s_pcl", false);
                    }
                }
            } catch (System.Exception) {
            }
        }
    }
}
