/*
 * Downloads, installs and uninstalls application installers. The constructor builds a Basic
 * authorization header once from the configured download login and password. Download and
 * GetManualDownloadURL both take their address from GetInstallerURL, which puts the app key,
 * action, OS and architecture flag into the query of the configured download URL. Download writes
 * the file to a temp path and reports progress in megabytes to the model, while Install and
 * Uninstall run the given executable with silent switches and wait for it to exit.
 */
using JalriRen.Models.Web;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Web;
using JalriRen.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace JalriRen.Services.Web
{
    internal sealed class DownloadInstallerService : IDownloadInstallerService
    {
        private readonly IWebService _webService;
        private readonly IDeviceService _deviceService;
        private readonly IPathService _pathService;
        /// <summary>
        /// Full header value, "Basic " followed by the Base64 of "login:password", reused by every
        /// Download request.
        /// </summary>
        private readonly string _authorizationHeader;

        public DownloadInstallerService(IWebService webService, IDeviceService deviceService, IPathService pathService)
        {
            _webService = webService;
            _deviceService = deviceService;
            _pathService = pathService;

            _authorizationHeader = Encode64($"{Config.DownloadLogin}:{Config.DownloadPassword}");
        }

        public DownloadingResult Download(Guid appKey, DownloadModel downloadModel, bool isUpdate, string fileName)
        {
            if (appKey == Guid.Empty)
                throw new ArgumentException(nameof(appKey));

            if (downloadModel == null)
                throw new ArgumentException(nameof(downloadModel));

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentException(nameof(fileName));

            // isUpdate only changes the action query parameter from install to update.
            var requestInfo = new RequestInfo(GetInstallerURL(appKey, isUpdate))
            {
                AuthorizationHeader = _authorizationHeader
            };

            var tempPath = _pathService.GetTempPath(fileName);

            return _webService.GET_DownloadingFile(requestInfo, (bytesReceived, totalBytesToReceive) =>
            {
                // A reported total of zero makes the callback throw instead of reporting progress
                // against a zero size.
                if (totalBytesToReceive == 0)
                    throw new Exception("File size is zero");
                // Both values are converted to megabytes, e.g. 5,242,880 of 10,485,760 bytes
                // becomes 5.0 of 10.0.
                downloadModel.UpdateProgress(DownloadBytesToMB(bytesReceived), DownloadBytesToMB(totalBytesToReceive));
            }, tempPath);
        }

        public string GetManualDownloadURL(Guid appKey)
        {
            if (appKey == Guid.Empty)
                throw new ArgumentException(nameof(appKey));

            // Always uses the install action, and the credentials are embedded as user info in the
            // returned URL instead of a header.
            var uriBuilder = new UriBuilder(GetInstallerURL(appKey, false));

            uriBuilder.UserName = Config.DownloadLogin;
            uriBuilder.Password = Config.DownloadPassword;

            return uriBuilder.Uri.ToString();
        }

        public bool Install(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException(nameof(filePath));

            // The .inf named after the user's language is a relative path, so it resolves against
            // the installer's folder, which Run sets as the working directory.
            return Run(filePath, $"/VERYSILENT /NOCANCEL /NORESTART /LOADINF=\"{Setting.User.General.Language}.inf\"");
        }

        public bool Uninstall(string uninstallerPath)
        {
            if (string.IsNullOrEmpty(uninstallerPath))
                throw new ArgumentException(nameof(uninstallerPath));

            return Run(uninstallerPath, $"/VERYSILENT /NORESTART /LANG={Setting.User.General.Language}");
        }

        private Uri GetInstallerURL(Guid appKey, bool isUpdate)
        {
            var tempParams = _webService.GetParametersString(GetParameters(appKey, isUpdate ? DownloadActionType.Update : DownloadActionType.Install));

            var builder = new UriBuilder(Config.DownloadURL);
            builder.Query = tempParams;
            return builder.Uri;
        }

        private Dictionary<string, string> GetParameters(Guid appKey, DownloadActionType downloadActionType)
        {
            var pars = new Dictionary<string, string>();
            // Format "D" gives the hyphenated 36-character form, lowercased like the action name.
            pars.Add("key", appKey.ToString("D").ToLower());
            pars.Add("action", downloadActionType.ToString().ToLower());
            pars.Add("OS", Config.OS);
            // "yes" only when the device check passes and the app is not the launcher itself; the
            // launcher always gets "no".
            pars.Add("x86andx64", (_deviceService.WindowsSupport_v4_5_1() && appKey != Config.LauncherKey) ? "yes" : "no");
            if (Setting.Session.LauncherIsBeta)
                pars.Add("beta", null);
            return pars;
        }

        private bool Run(string fileName, string arguments)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentException(nameof(fileName));

            if (string.IsNullOrEmpty(arguments))
                throw new ArgumentException(nameof(arguments));

            var workingDirectory = Path.GetDirectoryName(fileName);

            var startInfo = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                WorkingDirectory = workingDirectory
            };

            // A missing file yields false instead of an exception, as does a process that fails to
            // start.
            if (!File.Exists(fileName))
                return false;

            using var process = ProcessHelper.StartProcess(startInfo);

            if (process == null)
                return false;

            // Blocks the caller until the installer or uninstaller finishes.
            process.WaitForExit();

            // 3010 is the Windows code for success that needs a restart, so it counts as success
            // like 0.
            return new[] { 0, 3010 }.Contains(process.ExitCode);
        }

        private static double DownloadBytesToMB(long value)
        {
            return value / (1024.0 * 1024.0);
        }

        private string Encode64(string toEncode)
        {
            if (string.IsNullOrEmpty(toEncode))
                return string.Empty;

            return "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(toEncode));
        }

        private enum DownloadActionType
        {
            Install,
            Update
        }
    }
}
