/*
 * Declares per-app-key installer download, a manual download URL, and install and uninstall calls
 * that each return bool.
 */
using JalriRen.Models.Web;
using System;
using JalriRen.ViewModels.Common;

namespace JalriRen.Services.Web {
    internal interface IDownloadInstallerService {
        DownloadingResult Download(
            Guid appKey,
            DownloadModel downloadModel,
            bool isUpdate,
            string fileName);

        string GetManualDownloadURL(Guid appKey);

        bool Install(string filePath);
        bool Uninstall(string uninstallerPath);
    }
}
