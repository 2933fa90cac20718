namespace JalriRen.Services.Single.Settings
{
    using System;
    using System.Collections.Generic;

    using Components.Helpers;

    using Common;
    using JSON;
    using Models.Single.Settings;

    /// <summary>
    ///     Settings service class.
    /// </summary>
    internal sealed class SettingsService : ISettingsService
    {
        #region Fields

        /// <summary>Config file extension.</summary>
        private const string ConfigExt = ".settings";

        /// <summary>Folder name of the settings shared by the vendor's products.</summary>
        private const string CommonFolderName = "Common";

        /// <summary>Path service.</summary>
        private readonly IPathService _pathService;

        /// <summary>Json service.</summary>
        private readonly IJsonSerializeService _jsonService;

        /// <summary>Paths of user and user local setting folders.</summary>
        private Dictionary<bool, string> _userFolderPaths;

        #endregion

        #region Properties

        /// <summary>
        ///     Common settings.
        /// </summary>
        public CommonSettings Common { get; private set; }

        /// <summary>
        ///     Session settings.
        /// </summary>
        public SessionSettings Session { get; }

        /// <summary>
        ///     App settings.
        /// </summary>
        public AppSettings App { get; }

        /// <summary>
        ///     User settings.
        /// </summary>
        public UserSettings User { get; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Create instance.
        /// </summary>
        public SettingsService(IPathService pathService, 
                               IJsonSerializeService jsonService)
        {
            _pathService = pathService;
            _jsonService = jsonService;
            Session = new SessionSettings();
            App = new AppSettings("App", this);
            User = new UserSettings("User", this);
        }
        #endregion

        #region Public methods

        /// <summary>
        ///     Initialized settings.
        /// </summary>
        public void Initialize()
        {
            // Common is read before the folder paths are known, so its path is built straight from
            // the path service rather than from GetUserFolder.
            Common = Load<CommonSettings>(GetCommonPathInfo());
            // Must run before any App or User load below, since those may ask for GetUserFolder,
            // which throws KeyNotFoundException until the folder paths are set here.
            InitializePath();
            App.LoadWindows();
            App.LoadAuth();
            App.LoadUpdate();
            App.LoadResent();
            App.LoadInstance();
            User.LoadGeneral();
            User.LoadProxy();
            User.LoadLogIn();
            // Writes the loaded or default common settings back, so a missing or unreadable file
            // is replaced by defaults after the first start.
            Save(Common, GetCommonPathInfo());
        }

        /// <summary>
        ///     Load settings or initialize by default.
        /// </summary>
        public T Load<T>(PathInfo pathInfo) where T : BaseSettings, new()
        {
            var path = GetSettingsPath(pathInfo);

            T result = null;
            if (!path.IsNullOrEmpty())
            {
                // Any read or parse error is swallowed on purpose; a missing, locked or corrupt
                // file ends in defaults below instead of stopping startup.
                try { result = _jsonService.DeserializeFile<T>(path); }
                catch (Exception)
                {
                    // skip
                }
            }

            // A null result also covers a file that deserializes to null, for example one holding
            // only "null".
            if (result == null)
            {
                result = new T();
                // Reset is what fills in default values; a bare new T() is not treated as a valid
                // default.
                result.Reset();
            }

            return result;
        }

        /// <summary>
        ///     Save settings to file.
        /// </summary>
        public void Save<T>(T settings, PathInfo pathInfo) where T : BaseSettings, new()
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Save never throws for I/O or serialization failures; the caller gets no sign that
            // the file was not written.
            try
            {
                // The folder is ensured before writing so the first save on a fresh machine does
                // not fail on a missing directory.
                _pathService.CheckoutFolder(pathInfo.Folder);
                _jsonService.SerializeToFile(GetSettingsPath(pathInfo), settings);
            }
            catch (Exception)
            {
                // skip
            }
        }

        /// <summary>
        /// Remove settings file.
        /// </summary>
        /// <typeparam name="T">Type settings.</typeparam>
        /// <param name="settings">Settings object.</param>
        /// <param name="pathInfo">File path info.</param>
        public void Remove<T>(T settings, PathInfo pathInfo) where T : BaseSettings, new()
        {
            IOHelper.RemoveFile(GetSettingsPath(pathInfo));
            // The in-memory object is reset after the file is deleted, so it matches what the next
            // Load would return.
            settings.Reset();
        }

        /// <summary>
        ///     Get default settings without load.
        /// </summary>
        /// <typeparam name="T">Type settings.</typeparam>
        public T GetDefault<T>() where T : BaseSettings, new()
        {
            var result = new T();
            result.Reset();
            return result;
        }
        #endregion

        #region Implementation of ISettingsService

        /// <summary>
        ///     Get user folder.
        /// </summary>
        /// <param name="isLocal">If true return local folder else - roaming one.</param>
        public string GetUserFolder(bool isLocal)
        {
            // Throws KeyNotFoundException if called before Initialize, because the dictionary is
            // null until then.
            return _userFolderPaths[isLocal];
        }

        /// <summary>
        ///     Get the folder of the settings shared by the vendor's products.
        /// </summary>
        public string GetCommonUserFolder()
        {
            return _pathService.GetSettingFolderPath(CommonFolderName, false);
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Initialize paths for settings.
        /// </summary>
        private void InitializePath()
        {
            var paths = new Dictionary<bool, string>();
            // Key false is the roaming folder and key true is the local one, matching the isLocal
            // argument of GetUserFolder.
            paths[false] = _pathService.GetLauncherSettingFolderPath(false);
            paths[true] = _pathService.GetLauncherSettingFolderPath(true);
            _userFolderPaths = paths;
        }

        /// <summary>
        ///     Get settings file path.
        /// </summary>
        private string GetSettingsPath(PathInfo pathInfo)
        {
            // For example, the file name "common" in folder F becomes F combined with
            // "common.settings".
            return DirectoryHelper.CombinePath(pathInfo.Folder, pathInfo.FileName.AddExt(ConfigExt));
        }

        /// <summary>
        ///     Get common settins file path.
        /// </summary>
        private PathInfo GetCommonPathInfo()
        {
            return new PathInfo(_pathService.GetLauncherSettingFolderPath(false), "common");
        }

        #endregion
    }
}
