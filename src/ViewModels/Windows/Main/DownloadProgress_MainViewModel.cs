/*
 * Gives the download-progress view a localized update message and a new DownloadModel, both set
 * once in the constructor and exposed read-only.
 */
using JalriRen.ViewModels.Common;
using System.Diagnostics.CodeAnalysis;

namespace JalriRen.ViewModels.Windows.Main
{
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    internal sealed class DownloadProgress_MainViewModel : BaseViewModel
    {
        #region Variables/Properties

        public string Message { get; }

        public DownloadModel Download { get; }

        #endregion

        #region Constructors

        public DownloadProgress_MainViewModel()
        {
            // The message is read once here, so it stays in the culture that was current at
            // construction.
            Message = Properties.Resources.DownloadProgress_TextBlock_DownloadUpdate;
            Download = new DownloadModel();
        }

        #endregion
    }
}
