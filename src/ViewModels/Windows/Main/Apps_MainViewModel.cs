/*
 * Backs the main window's apps page. It holds a fixed list of app view models, fills them from
 * account models, and decides whether to show one feature alert. UpdateAppsFromModels is the entry
 * point: it initializes each app from the model with the matching Guid and registers apps for auto
 * install outside the dev environment. It then calls DoAlert, which tries the features in a fixed
 * order and stops at the first one that HasAccessToAlert allows; that check also records the
 * feature in the recent settings. The chosen alert is built from resource strings and shown as a
 * desktop alert or by refreshing the main window, followed by a confirm dialog on the dispatcher.
 */
using JalriRen.Helpers;
using JalriRen.Models.Single.Communication;
using JalriRen.Models.Single.Settings.App;
using JalriRen.Properties;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Web;
using JalriRen.Types;
using JalriRen.ViewModels.Common;
using JalriRen.ViewModels.Windows.Main.Apps;
using JalriRen.ViewModels.Windows.Modules;
using JalriRen.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using RP = JalriRen.Properties.Resources;

namespace JalriRen.ViewModels.Windows.Main
{
    internal sealed class Apps_MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Static readonly, so every instance of this view model shares these two app objects, and
        /// each UpdateAppsFromModels call re-initializes the same ones. Apps exposes this array
        /// directly.
        /// </summary>
        private static readonly App_ViewModel[] _apps = {
                new App_ViewModel(AppType.NorritroSpider,
                                  new Guid(Config.ArgsParserGuid),
                                  RP.URL_LogoNSP,
                                  RP.URL_OfficialWebsite_NorritroSpider,
                                  RP.URL_TutorialsWiki_NorritroSpider,
                                  RP.URL_LogoBackgroundNSP,
                                  153),

                new App_ViewModel(AppType.NorritroChecker,
                                  new Guid(Config.ArgsAnalyzeGuid),
                                  RP.URL_LogoNCH,
                                  RP.URL_OfficialWebsite_NorritroChecker,
                                  RP.URL_TutorialsWiki_NorritroChecker,
                                  RP.URL_LogoBackgroundNCH,
                                  176)
                };

        /// <summary>
        /// The three services are only passed on to each app's Initialize; _desktopAlerts is also
        /// used to show the tray alert in DoAlert.
        /// </summary>
        private readonly DesktopAlerts _desktopAlerts;
        private readonly IPathService _pathService;
        private readonly IDownloadInstallerService _downloadInstallerService;


        private readonly AccountModule _account;
        public AccountModule Account { get => _account; }


        private readonly ICommand _logoUrlCommand;
        public ICommand LogoUrlCommand { get => _logoUrlCommand; }


        public App_ViewModel[] Apps { get => _apps; }


        private string _username;
        public string Username { get => _username; private set => _username = value; }


        public Apps_MainViewModel(DesktopAlerts desktopAlerts,
                                  IPathService pathService,
                                  IDownloadInstallerService downloadInstallerService,
                                  AccountModule accountModule)
        {
            _desktopAlerts = desktopAlerts;
            _pathService = pathService;
            _downloadInstallerService = downloadInstallerService;
            _account = accountModule;

            // The command parameter is ignored; the analytics event is logged before the official
            // website is opened.
            _logoUrlCommand = new RelayCommand(_ =>
            {
                LogAnalyticsEvent(Constants.SetMainUIButton_HomeLogoURL, null);
                GoUrl(RP.URL_OfficialWebsite);
            });
        }

        #region Internal
        public void UpdateAppsFromModels(List<AppModel>? appModels, string username)
        {
            // A null or empty list is rejected here. A non-empty list must still hold exactly one
            // model per app Guid, because Single below throws when a Guid has no match or several.
            if (appModels == null || appModels.Count == 0) throw new Exception("appModels.Count != Apps.Length");

            Username = username;

            AppModel appModel;
            for (int i = 0; i < _apps.Length; i++)
            {
                var guid = _apps[i].Guid;
                appModel = appModels.Single(x => x.Guid == guid);

                var app = _apps[i];
                app.Initialize(_desktopAlerts,
                               _pathService,
                               _downloadInstallerService,
                               appModel.HasLicense,
                               appModel.HadLicense,
                               appModel.HasTrial,
                               appModel.DaysLeft,
                               appModel.LastVersion);


                // Registration for auto install is skipped when the Guid string is already stored
                // and is never written in the dev environment, so each Guid is added at most once.
                if (!Setting.App.Instance.AutoInstall.Contains(app.Guid.ToString()))
                {
                    if (!Config.IsDevEnvironment.Value)
                    {
                        Setting.App.ApplyInstance(x => x.AutoInstall.Add(app.Guid.ToString()));
                    }
                }
            }

            // The alert check runs after every app is initialized because GetAlertModel reads
            // HasLicense, HasTrial and DaysLeft from the apps.
            DoAlert();
        }

        /// <summary>
        /// Single throws when no app, or more than one, has the given type; otherwise the result is
        /// whatever that app's TryStart returns.
        /// </summary>
        public bool TryStartApp(AppType appType)
            => _apps.Single(x => x.AppType == appType).TryStart();

        public override void SetCultureChanged()
        {
            foreach (var app in Apps)
            {
                app.SetCultureChanged();
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// At most one alert is shown per call. Features after the first allowed one are not
        /// checked at all, so their shown state in the settings stays unchanged.
        /// </summary>
        private void DoAlert()
        {
            var features = new string[] { Constants.Feature_Spider, Constants.Feature_Checker, Constants.Feature_ChainReaction};
            foreach (var feature in features)
            {
                if (HasAccessToAlert(feature, out var alertModel))
                {               
                    DoAlert(feature, alertModel);
                    break;
                }
            }
        }
        /// <summary>
        /// Получает модель из любого тарифа любого приложения для алерта.
        /// Сравнивает только минимальное кол-во дней.
        /// </summary>
        private AlertModel? GetAlertModel(string feature)
        {
            if (Apps == null)
            {
                throw new Exception(ErrorMessages.UnsupportedApp);
            }

            // For the Spider feature, every licensed app with 7, 1 or 0 days left qualifies; for
            // the Checker feature, every app on trial with 3, 1 or 0 days left. Any other feature
            // gives an empty list and therefore null.
            var applicable = Apps.Where(x => (feature == Constants.Feature_Spider && x.HasLicense && new int[] { 7, 1, 0 }.Contains(x.DaysLeft))
                                          || (feature == Constants.Feature_Checker && x.HasTrial && new int[] { 3, 1, 0 }.Contains(x.DaysLeft)))
                                 .ToList();

            if (applicable.Count == 0)
            {
                return null;
            }

            // Example: licensed apps at 1 and 7 days for Spider give minDay 1, one app remains and
            // TargetApp is set to it. If two apps are both at 0, both remain and TargetApp stays
            // null.
            var minDay = applicable.Min(x => x.DaysLeft);
            applicable = applicable.Where(x => x.DaysLeft == minDay).ToList();

            // Because the filter requires HasLicense or HasTrial, a model built here always has
            // HasAccess true.
            var alertModel = new AlertModel
            {
                IsLicence = applicable[0].HasLicense,
                IsTrial = applicable[0].HasTrial,
                DaysLeft = applicable[0].DaysLeft,
            };

            if (applicable.Count == 1)
            {
                alertModel.TargetApp = applicable[0].AppType;
            }

            return alertModel;
        }
        private void DoAlert(string feature, AlertModel? alertModel)
        {
            // varValues maps placeholder keys to replacement text. It starts from
            // AlertVariableValues, and prepareVarValues may add the days-left and target-app
            // entries.
            var varValues = Constants.AlertVariableValues();
            string? deskHeader = null;
            string? deskContent = null;
            string? deskTargetURL = null;
            string? alertHeader = null;
            string? alertXContent = null;
            string? alertTargetURL = null;

            void prepareVarValues()
            {
                // The key is prefix, then the number, then suffix, so DaysLeft 7 looks up the
                // resource for 7. If the resource is missing or empty, the placeholder gets no
                // value.
                var daysLeftKey = Constants.AlertStrs.StrPath_VARDaysLeft + alertModel!.DaysLeft.ToString() + Constants.AlertStrs.StrSuffix_VARDaysLeft;
                string? daysLeft = RP.ResourceManager.GetString(daysLeftKey);
                if (!string.IsNullOrEmpty(daysLeft))
                {
                    varValues.Add(Constants.AlertStrs.VAR_DaysLeft, daysLeft);
                }

                // A null TargetApp, meaning several apps tie on the smallest DaysLeft, selects the
                // key ending in _ALL.
                var targetKey = $"{Constants.AlertStrs.StrPath_VARTargetApp}_{(alertModel.TargetApp == null ? "ALL" : alertModel.TargetApp.ToString())}";
                string? target = RP.ResourceManager.GetString(targetKey);
                if (!string.IsNullOrEmpty(target))
                {
                    varValues.Add(Constants.AlertStrs.VAR_TargetApp, target);
                }
            }

            string getAlertText(string text, string header)
            {
                // The resource name is section prefix plus feature plus part, so each feature
                // needs its own set of six strings.
                var buf = RP.ResourceManager.GetString(text + feature + header)!;
                foreach (var item in varValues)
                {
                    // Values are lowercased only when the part name starts with Header_Desk, as it
                    // does for both header lookups.
                    buf = buf
                        .Replace(item.Key, header.StartsWith(Constants.Header_Desk, StringComparison.Ordinal) ? $"{item.Value.ToLower()}" : $"{item.Value}");
                }

                return buf;
            }

            void setAlertTexts()
            {
                // Desk texts use the DeskHeader prefix and dialog texts the AlertHeader prefix;
                // each set has a header, a content and a URL.
                deskHeader = getAlertText(Constants.AlertStrs.StrPath_DeskHeader, Constants.Header_Desk);
                deskContent = getAlertText(Constants.AlertStrs.StrPath_DeskHeader, Constants.AlertStrs.StrPath_DeskContent);
                deskTargetURL = getAlertText(Constants.AlertStrs.StrPath_DeskHeader, Constants.AlertStrs.StrPath_URL);
                alertHeader = getAlertText(Constants.AlertStrs.StrPath_AlertHeader, Constants.Header_Desk);
                alertXContent = getAlertText(Constants.AlertStrs.StrPath_AlertHeader, Constants.AlertStrs.StrPath_AlertXContent);
                alertTargetURL = getAlertText(Constants.AlertStrs.StrPath_AlertHeader, Constants.AlertStrs.StrPath_URL);
            }

            void openTargetUrl()
            {
                GoUrl(deskTargetURL);
            }

            void activateMainWindow()
            {
                MainWindow? wnd = GetMainWindow();
                if (wnd != null)
                {
                    wnd.RefreshWindowState();
                }
            }

            void showAlert()
            {
                ActivateWindows();

                var dialogParameters = new DialogParameters();
                dialogParameters.Content = CreateMessageTextBlock(alertXContent);
                dialogParameters.Closed += (object? sender, WindowClosedEventArgs e) =>
                {
                    // Only a Yes answer (DialogResult true) opens alertTargetURL; No or closing
                    // the dialog does nothing.
                    if (e.DialogResult != null && e.DialogResult.Value == true)
                    {
                        GoUrl(alertTargetURL);
                    };
                };
                dialogParameters.OkButtonContent = RP.All_Button_YES;
                dialogParameters.CancelButtonContent = RP.All_Button_NO;
                dialogParameters.Header = alertHeader;
                dialogParameters.Owner = ContextWindow;
                dialogParameters.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

                RadWindow.Confirm(dialogParameters);
            }

            void NotifyCallback()
            {
                // Waits 333 ms on the background thread, then hands showAlert to the dispatcher so
                // the dialog is created on the UI thread.
                Thread.Sleep(333);

                InvokeOnDispatcher(showAlert);
            }

            // For ChainReaction alertModel is null, so only the values from AlertVariableValues
            // are substituted.
            if (alertModel != null && alertModel.HasAccess)
            {
                InvokeOnDispatcher(prepareVarValues);
            }

            // prepareVarValues is dispatched first so its entries are already in varValues when
            // the texts are built.
            InvokeOnDispatcher(setAlertTexts);

            LogAnalyticsEvent("ShowAlert", feature);

            // With the tray icon on, a desktop alert is shown and clicking it opens deskTargetURL;
            // otherwise the main window state is refreshed. The confirm dialog follows in both
            // cases.
            if (Setting.User.General.ShowTrayIcon)
            {
                _desktopAlerts.ShowAlert(deskHeader, deskContent, openTargetUrl, 7000);
            }
            else
            {
                InvokeOnDispatcher(activateMainWindow);
            }

            // Runs in the background so the wait in Thread.Sleep does not block the caller
            // before the dialog appears.
            ThreadHelper.StartThread(NotifyCallback, true);

        }
        /// <summary>
        /// Drops the time of day and gives Kind Unspecified; it is used only to compare calendar
        /// days.
        /// </summary>
        internal static DateTime TruncateToDate(DateTime dateTime) => new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        /// <summary>
        /// Decides whether the feature's alert may be shown now. When it may, the feature is
        /// recorded as shown with the current time, so calling this is itself the marking step.
        /// </summary>
        private bool HasAccessToAlert(string feature, out AlertModel? alertModel)
        {
            alertModel = null;
            var now = DateTime.Now;

            // ChainReaction is allowed only inside a fixed time window; outside it this returns
            // false without touching the settings.
            if (feature == Constants.Feature_ChainReaction)
            {
                var beginTime = new DateTime(2023, 04, 04, 14, 0, 0);
                var endTime = new DateTime(2023, 04, 24, 16, 0, 0);
                if (beginTime > now || now > endTime)
                {
                    return false;
                }
            }

            if (feature == Constants.Feature_Spider || feature == Constants.Feature_Checker)
            {
                if ((alertModel = GetAlertModel(feature)) == null)
                {
                    return false;
                };
            }

            var hasAccess = false;
            // A feature never shown before is always allowed.
            if (!Setting.App.Resent.ShownAlerts.Contains(feature))
            {
                hasAccess = true;
            }

            var types = new List<string> { Constants.Feature_Spider, Constants.Feature_Checker };
            // Spider and Checker may repeat once per calendar day: shown at 23:50, they are
            // allowed again at 00:10 the next day. A missing entry also allows them.
            // ChainReaction, once shown, is never allowed again.
            if (!hasAccess && types.Contains(feature))
            {
                if (!Setting.App.Resent.LastDateTimeForAlertDictionary.TryGetValue(feature, out var lastDateTime)
                    || TruncateToDate(now) != TruncateToDate(lastDateTime))
                {
                    hasAccess = true;
                }
            }

            if (hasAccess)
            {
                // Both the feature and the time are stored so that later calls see this showing.
                Setting.App.ApplyResent(x =>
                {
                    x.ShownAlerts.Add(feature);
                    x.LastDateTimeForAlertDictionary[feature] = now;
                });
            }

            return hasAccess;
        }
        #endregion

        /// <summary>
        /// Built only by GetAlertModel; a null TargetApp means several apps share the smallest
        /// DaysLeft.
        /// </summary>
        private sealed class AlertModel
        {
            public bool IsTrial { get; set; }
            public bool IsLicence { get; set; }
            public int DaysLeft { get; set; }
            public AppType? TargetApp { get; set; }
            public bool HasAccess => IsTrial || IsLicence;
        }
    }
}
