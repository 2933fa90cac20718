using JalriRen.Utilities.Attributes;
using JalriRen.ViewModels.Common;
using JalriRen.ViewModels.Windows.Main;
using System.Runtime.CompilerServices;

namespace JalriRen.ViewModels.Windows.Main
{
    [Localization]
    internal sealed class Progress_MainViewModel : BaseViewModel
    {
        private string _message;
        /// <summary>
        /// The setter raises a change notification, so a bound view shows the new message.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

    }
}
