/*
 * Keeps three per-user settings groups, General, Proxy and LogIn, each loaded and saved through
 * ISettingsService at a PathInfo named after the group's type. General sits in the service's
 * non-subfolder user path and the other two in its subfolder path, both with the constructor's
 * folder name appended. Each property is null until its Load or Reset method runs. Loading Proxy
 * also builds its WebProxy, and SetWebProxy rebuilds it after edits and saves.
 */
using System.IO;
using JalriRen;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Services.Single.Settings;

namespace JalriRen.Models.Single.Settings
{
    internal sealed class UserSettings
    {
        private readonly string _folderName;
        private readonly ISettingsService _service;

        public UserSettings(string folderName, ISettingsService service)
        {
            _folderName = folderName;
            _service = service;
        }

        public GeneralSettings General { get; private set; }
        public ProxySettings Proxy { get; private set; }
        public LogInSettings LogIn { get; private set; }

        public void LoadGeneral()
        {
            var general = _service.Load<GeneralSettings>(GetGeneralPathInfo());
            
            General = general;
            // When both icons are off, the tray icon is switched back on, so after loading at
            // least one is enabled; stored false/false becomes tray true, taskbar false.
            if (!General.ShowTaskbarIcon && General.ShowTrayIcon == false)
            {
                General.ShowTrayIcon = true;
                General.ShowTaskbarIcon = false;
            }
        }

        public void ResetGeneral()
        {
            // Takes the service's default object without the icon check, and writes nothing until
            // SaveGeneral runs.
            General = _service.GetDefault<GeneralSettings>();
        }

        public void SaveGeneral()
        {
            _service.Save(General, GetGeneralPathInfo());
        }

        public void LoadProxy()
        {
            Proxy = _service.Load<ProxySettings>(GetProxyPathInfo());
            // Needed after every load, because WebProxy is not stored and would otherwise be null.
            Proxy.CreateWebProxy();
        }

        public void SaveProxy()
        {
            _service.Save(Proxy, GetProxyPathInfo());
        }

        public void LoadLogIn()
        {
            LogIn = _service.Load<LogInSettings>(GetLogInPathInfo());
        }

        public void SaveLogIn()
        {
            _service.Save(LogIn, GetLogInPathInfo());
        }

        /// <summary>
        /// Saves every group.
        /// </summary>
        public void Save()
        {
            SaveGeneral();
            SaveProxy();
            SaveLogIn();
        }

        /// <summary>
        /// Rebuilds the proxy from the edited proxy settings, so the next request uses it, and
        /// saves them.
        /// </summary>
        public void SetWebProxy()
        {
            Proxy.CreateWebProxy();
            SaveProxy();
        }

        private PathInfo GetGeneralPathInfo()
        {
            // The only group here read from the non-subfolder path.
            return new PathInfo(GetUserFolder(isSubfolder: false), nameof(GeneralSettings));
        }

        private PathInfo GetProxyPathInfo()
        {
            return new PathInfo(GetUserFolder(isSubfolder: true), nameof(ProxySettings));
        }

        private PathInfo GetLogInPathInfo()
        {
            return new PathInfo(GetUserFolder(isSubfolder: true), nameof(LogInSettings));
        }

        private string GetUserFolder(bool isSubfolder)
        {
            return Path.Combine(_service.GetUserFolder(isSubfolder), _folderName);
        }
    }
}
