/*
 * Declares path helpers that build application, launcher-setting, per-product setting, documents
 * and temp locations from folder and file names. It also declares temp deletion and a
 * CheckoutFolder step on a folder path.
 */
namespace JalriRen.Services.Single.Common {
    internal interface IPathService {
        void DeleteTemp();

        string GetAppPath(string folder, string fileName);
        string GetAppFolderPath(string folder);

        string GetLauncherSettingPath(string fileName, bool isLocalData = false);
        string GetLauncherSettingFolderPath(bool isLocalData);
        string GetSettingFolderPath(string productName, bool isLocalData);

        string GetMyDocumentsPath();

        string GetTempPath(string fileName);
        string GetRootTempFolderPath();

        void CheckoutFolder(string folderPath);
    }
}
