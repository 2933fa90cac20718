/*
 * Exposes four settings groups and an Initialize step. It also offers generic load, save and
 * default creation for BaseSettings types located by a PathInfo, plus lookups for the user folder
 * and common folder. The new() constraint lets implementations construct any T directly.
 */
using JalriRen.Models.Single.Settings;

namespace JalriRen.Services.Single.Settings {
    internal interface ISettingsService {
        CommonSettings Common { get; }
        SessionSettings Session { get; }
        AppSettings App { get; }
        UserSettings User { get; }

        void Initialize();

        T Load<T>(PathInfo pathInfo) where T : BaseSettings, new();
        void Save<T>(T settings, PathInfo pathInfo) where T : BaseSettings, new();

        T GetDefault<T>() where T : BaseSettings, new();

        string GetUserFolder(bool isLocal);

        /// <summary>
        /// Folder of the settings shared by the vendor's products.
        /// </summary>
        string GetCommonUserFolder();
    }
}
