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
        /// Setter only stores the value and raises no change notification, so a bound view does not
        /// refresh on its own.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

    }
}
