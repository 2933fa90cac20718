/*
 * Exposes five bindable commands for the about area, built once in the constructor from private
 * handlers. Each handler first calls LogAnalyticsEvent. Four of them then pass a URL string from
 * Resources to GoUrl. The fifth resolves an About_WindowModel from the Injection container and
 * shows an AboutWindow built on it through ShowDialogWindow.
 */
using JalriRen.Autofac;
using JalriRen.Properties;
using JalriRen.Views;
using System.Windows.Input;

namespace JalriRen.ViewModels.Windows.Modules
{
    internal sealed class AboutModule : BaseViewModel
    {
        public ICommand LastNewsUrlCommand => _lastNewsUrlCommand;
        public ICommand FeedbackUrlCommand => _feedbackUrlCommand;
        public ICommand HelpCenterCommand => _helpCenterCommand;
        public ICommand OpenAboutCommand => _openAboutWindowCommand;
        public ICommand ChangelogUrlCommand => _changelogUrlCommand;


        /// <summary>
        /// Assigned only in the constructor and read-only afterwards, so each public property
        /// returns the same command instance for the life of the module.
        /// </summary>
        private readonly ICommand
            _lastNewsUrlCommand,
            _feedbackUrlCommand,
            _helpCenterCommand,
            _openAboutWindowCommand,
            _changelogUrlCommand;


        public AboutModule()
        {
            _lastNewsUrlCommand = new RelayCommand(LastNews_Execute);
            _feedbackUrlCommand = new RelayCommand(Feedback_Execute);
            _helpCenterCommand = new RelayCommand(HelpCenter_Execute);
            _openAboutWindowCommand = new RelayCommand(OpenAbout_Execute);
            _changelogUrlCommand = new RelayCommand(Changelog_Execute);
        }

        private void LastNews_Execute(object commandData)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_LastNews);
        }

        private void Feedback_Execute(object commandData)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Feedback);
        }

        private void HelpCenter_Execute(object commandData)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_HelpCenter);
        }

        private void OpenAbout_Execute(object commandData)
        {
            LogAnalyticsEvent();

            // A new model is resolved on every execution and passed straight into a new window, so
            // each dialog gets its own instance from the container.
            var dependencyModel = Injection.Resolve<About_WindowModel>();
            ShowDialogWindow(new AboutWindow(dependencyModel), null, false);
        }

        private void Changelog_Execute(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Changelog);
        }
    }
}
