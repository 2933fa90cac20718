/*
 * Builds per-user paths from the company and product names given to the constructor, under local
 * or roaming application data, the documents folder and the system temp folder. Getters that call
 * CheckoutFolder create the directory as a side effect. GetAppFolderPath, GetAppPath,
 * GetSettingFolderPath and GetRootTempFolderPath only compute paths. Temporary files go into a
 * fresh random subfolder of one company temp root, which DeleteTemp removes as a whole.
 */
using System;
using System.IO;
using JalriRen.Components.Helpers;
using JalriRen.Components.Extensions;

namespace JalriRen.Services.Single.Common
{
    /// <summary> 
    ///     Сервис для работы с путями приложения.
    /// </summary>
    internal sealed class PathService : IPathService
    {
        /// <summary>
        ///     Имя компании.
        /// </summary>
        private readonly string _companyName;
        /// <summary>
        ///     Имя продукта.
        /// </summary>
        private readonly string _productName;

        /// <summary>
        /// Both names become path segments and are not checked here, so a null name only fails
        /// later inside Path.Combine.
        /// </summary>
        public PathService(string companyName, string productName)
        {
            _companyName = companyName;
            _productName = productName;
        }

        /// <inheritdoc />
        public void DeleteTemp()
        {
            // Removes every folder handed out by GetTempPath, since they all live under this root.
            IOHelper.DeleteDirectoryIfExists(GetRootTempFolderPath());
        }

        /// <inheritdoc />
        public string GetAppPath(string folder, string fileName)
        {
            // Empty strings are rejected like null ones, with ArgumentNullException carrying the
            // parameter name from the constants.
            if (folder.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FolderParameter);

            if (fileName.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FileNameParameter);

            // The folder is not created here, unlike the launcher setting, documents and temp
            // paths.
            return Path.Combine(GetAppFolderPath(folder), fileName);
        }

        /// <inheritdoc />
        public string GetAppFolderPath(string folder)
        {
            if (folder.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FolderParameter);

            // The company folder sits under a fixed subfolder of local application data, and the
            // product name is not part of this path.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ServiceConstants.LocalLowFolderName, _companyName, folder);
        }

        /// <inheritdoc />
        public string GetLauncherSettingPath(string fileName, bool isLocalData = false)
        {
            if (fileName.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FileNameParameter);

            string folderPath = GetLauncherSettingFolderPath(isLocalData);
            // The setting folder exists before the file path is returned, so callers can write the
            // file directly.
            CheckoutFolder(folderPath);

            return Path.Combine(folderPath, fileName);
        }

        /// <inheritdoc />
        public string GetLauncherSettingFolderPath(bool isLocalData)
        {
            string settingFolderPath = GetSettingFolderPath(_productName, isLocalData);
            CheckoutFolder(settingFolderPath);

            return settingFolderPath;
        }

        /// <inheritdoc />
        public string GetSettingFolderPath(string productName, bool isLocalData)
        {
            if (productName.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.ProductNameParameter);

            // isLocalData picks local application data, otherwise roaming application data is
            // used; unlike the app folder path, no fixed subfolder is inserted.
            return Path.Combine(Environment.GetFolderPath(isLocalData ? Environment.SpecialFolder.LocalApplicationData : Environment.SpecialFolder.ApplicationData), _companyName, productName);
        }

        /// <inheritdoc />
        public string GetMyDocumentsPath()
        {
            string documentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _companyName, _productName);
            CheckoutFolder(documentPath);

            return documentPath;
        }

        /// <inheritdoc />
        public string GetTempPath(string fileName)
        {
            if (fileName.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FileNameParameter);

            // Each call gets its own folder named by a random file name without its extension, for
            // example eight characters. Two calls with the same file name therefore return
            // different paths.
            string tempPath = Path.Combine(GetRootTempFolderPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
            CheckoutFolder(tempPath);

            return Path.Combine(tempPath, fileName);
        }

        /// <inheritdoc />
        public string GetRootTempFolderPath()
        {
            return Path.Combine(Path.GetTempPath(), _companyName);
        }

        /// <inheritdoc />
        public void CheckoutFolder(string folderPath)
        {
            if (folderPath.IsNullOrEmpty())
                throw new ArgumentNullException(ServiceConstants.FolderPathParameter);

            // Directory.CreateDirectory also creates missing parent folders, so a deep path is
            // made in one call; an existing folder is left as is.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
        }
    }
}
