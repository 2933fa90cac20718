using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using JalriRen.Autofac;
using JalriRen.Models.Single.Communication;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.Communication;
using JalriRen.Services.Single.Security;
using JalriRen.Services.Web;
using JalriRen.Types;
using JalriRen.ViewModels.Windows.Main;
using JalriRen.Views.Main;

namespace JalriRen.ViewModels.Windows.Modules
{
    /// <summary>
    ///     Модуль основного окна приложения.
    /// </summary>
    internal sealed class MainModule : BaseViewModel
    {
        #region Поля и свойства.

        private readonly IServerService _server;
        private readonly IAuthService _auth;
        private readonly IPathService _pathService;
        private readonly IDownloadInstallerService _downloadInstallerService;
        private readonly IDeviceService _deviceService;

        //Таймер.
        private readonly Timer _timer;

        /// <summary>
        ///     E-mail введённый пользователем.
        /// </summary>
        private string _userEmail;

        /// <summary>
        ///     Время последней синхронизации.
        /// </summary>
        private DateTime _lastSyncTime = DateTime.Now;

        /// <summary>
        ///     Отображаемая пользовательская панель.
        /// </summary>
        private UserControl _control;

        /// <summary>
        ///     Выполняется ли синхронизация.
        /// </summary>
        private bool _isSynchronizing;

        #endregion

        #region Конструкторы.

        /// <summary>
        ///     Конструктор модуля.
        /// </summary>
        public MainModule(IServerService serverService, IAuthService authService, IPathService pathService,
            IDownloadInstallerService downloadInstallerService, IDeviceService deviceService)
        {
            _server = serverService;
            _pathService = pathService;
            _auth = authService;
            _downloadInstallerService = downloadInstallerService;
            _deviceService = deviceService;

            // The interval is 0 h 48 min 15 s, that is 2,895,000 ms. Each tick only calls
            // CheckSyncInterval, which does nothing unless the app list is shown and at least 180
            // s have passed since the last sync.
            _timer = new Timer(new TimeSpan(hours: 00, minutes: 48, seconds: 15).TotalMilliseconds);
            _timer.Elapsed += OnTimerElapsed;

            // The progress panel is shown at construction so the window is never empty before
            // CheckForUpdates runs.
            ShowSyncProgress();
        }

        #endregion

        #region Методы.

        /// <summary>
        ///     Запуск приложения.
        /// </summary>
        public void StartCheckForUpdates()
        {
            //Запуск операций в отдельном потоке.
            ThreadHelper.StartThread(CheckForUpdates, true);
        }

        #endregion

        #region Свойства.

        /// <summary>
        ///     Отображаемая пользовательская панель.
        /// </summary>
        public UserControl Control
        {
            get { return _control; }
            private set { SetProperty(ref _control, value); }
        }

        /// <summary>
        ///     Выполняется ли синхронизация.
        /// </summary>
        public bool IsSynchronizing
        {
            get { return _isSynchronizing; }
            private set
            {
                SetProperty(ref _isSynchronizing, value, changedAction: OnSynchronizingChanged);
            }
        }

        #endregion

        #region Действия пользователя.

        /// <summary>
        ///     Авторизация пользователя.
        /// </summary>
        /// <param name="email">Электронная почта для авторизации.</param>
        /// <param name="password">Пароль для авторизации.</param>
        public void LogIn(string email, string password)
        {
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException(nameof(email), JalriRen.Properties.Resources.MainWindow_MessageBox_Text_SignIn_EmptyEmail);
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException(nameof(password), JalriRen.Properties.Resources.MainWindow_MessageBox_Text_SignIn_EmptyPassword);

            //Повторная попытка авторизации.
            Action retryAction = () => LogIn(email, password);

            //Обработка ответа.
            Func<ResultModel, bool> handleResult = result => HandleResult(result, retryAction);

            StartSynchronization(() =>
            {
                // The email is stored before authentication, so a later ShowLogIn, including one
                // after a failed attempt, prefills the address the user just typed instead of
                // _auth.Email.
                _userEmail = email;

                var result = _server.Authenticate(email, password);
                if (handleResult(result))
                {
                    LoadAppsAndSession(handleResult);
                    SendLaunchAnalytics();
                }
            });
        }

        /// <summary>
        ///     Запуск авторизации пользователя.
        /// </summary>
        public void StartAuthorise()
        {
            StartSynchronization(Authorise);
        }

        /// <summary>
        ///     Обновление установленных приложений.
        /// </summary>
        public void CheckSyncInterval()
        {
            //Обновляем только при отображении приложений.
            if (!(Control is Apps_UserControl))
                return;

            //Период между последней синхронизацией.
            var timeSinceLastSync = DateTime.Now.Subtract(_lastSyncTime);
            // At 180 s the refresh goes ahead; below it the call returns, which limits how often
            // sessions are refreshed from repeated triggers.
            if (timeSinceLastSync.TotalSeconds < 180)
                return;

            RefreshSession();
        }

        /// <summary>
        ///     Обновление всех приложений.
        /// </summary>
        public void RefreshSession()
        {
            //Если пользователь авторизован.
            if (_auth.IsLogIn)
            {
                // The timestamp is set before the sync starts, so a failed or skipped sync still
                // counts for the 180 s throttle.
                _lastSyncTime = DateTime.Now;
                StartSynchronization(SyncApps);
            }
            //Если пользователь не авторизован.
            else
                ShowLogIn();
        }

        /// <summary>
        ///     Выход из аккаунта.
        /// </summary>
        public void LogOut()
        {
            //Выходим из аккаунта.
            _auth.LogOut();

            //Отображаем страницу авторизации.
            ShowLogIn();
        }

        /// <summary>
        ///     Отображение страницы авторизации.
        /// </summary>
        public void ShowLogInPage()
        {
            ShowLogIn();
        }

        /// <summary>
        ///     При отображении панели приложений запускает приложение данного типа (или его обновление), в остальных случаях возвращает False.
        /// </summary>
        /// <param name="appType">Тип приложения.</param>
        /// <returns>Запущено ли приложение.</returns>
        public bool TryStartApp(AppType appType)
        {
            // The DataContext cast is valid only because the Control check is evaluated first.
            // Other panels return false without touching their DataContext.
            return Control is Apps_UserControl && ((Apps_MainViewModel)Control.DataContext).TryStartApp(appType);
        }

        #endregion

        /// <summary>
        ///     Обработка изменения языка локализации.
        /// </summary>
        public override void SetCultureChanged()
        {
            // Nothing is shown before the first panel is set, so there is nothing to relocalise
            // yet.
            if (Control == null)
                return;

            ((BaseViewModel) Control.DataContext).SetCultureChanged();
        }

        #region Методы операций.

        /// <summary>
        ///     Предустановка к операции, запуск синхронизации.
        /// </summary>
        /// <param name="action">Закрытая операция для выполнения.</param>
        private void StartSynchronization(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            //Если уже начали синхронизацию, выходим.
            if (_isSynchronizing)
                return;

            //Начинаем синхронизацию с сервером.
            IsSynchronizing = true;

            ThreadHelper.StartThread(() =>
            {
                try
                {
                    //Отображаем прогресс синхронизации.
                    ShowSyncProgress();

                    //Выполняем закрытую операцию.
                    action();
                }
                finally
                {
                    //Завершаем синхронизацию.
                    InvokeOnDispatcher(() => IsSynchronizing = false);
                }
            }, true);
        }

        /// <summary>
        ///     Получение приложений и данных сессии.
        /// </summary>
        /// <param name="function">Функция обработки результата.</param>
        private void LoadAppsAndSession(Func<ResultModel, bool> function)
        {
            var result = _server.Products();
            var authResult = _server.Account();

            //Обработка результатов получения приложений и данных сессии.
            if (!function(result) || !function(authResult))
                return;

            // Single throws unless exactly one product has Config.LauncherKey as its Guid, so a
            // product list without the launcher entry, or with two, aborts the sync with an
            // exception.
            var jalriRen = result.Apps.Single((x) => Equals(x.Guid, Config.LauncherKey));

            //Если лаунчер нуждается в обновлении.
            if (IsLauncherOutdated(jalriRen.LastVersion))
            {
                DownloadAndInstallLauncher();
                return;
            }

            //Cохраняем данные сессии.
            _auth.SaveSession(authResult.SettingsFolder);

            // SaveSession has already run with this value before the empty check. An empty
            // settings folder still reaches SaveSession, and the exception only keeps it out of
            // Setting.Session and stops the app list from being built.
            if (string.IsNullOrEmpty(authResult.SettingsFolder))
                throw new ArgumentNullException(nameof(authResult.SettingsFolder), JalriRen.Properties.Resources.MainWindow_MessageBox_Text_CommonGetMethod_EmptySettingsFolder);

            //Заполняем данные о текущей сессии.
            Setting.Session.AppSettingsFolder = authResult.SettingsFolder;

            //Сохраняем и заполняем информацию о приложениях.
            SaveAndFillAppsSetting(result.Apps, authResult.Username);
        }

        /// <summary>
        ///     Общая функция обработки результата синхронизации.
        /// </summary>
        /// <param name="result">Результат работы функции.</param>
        /// <param name="action">Операция повтора при ошибке.</param>
        /// <returns>Результат обработки.</returns>
        private bool HandleResult(ResultModel result, Action action)
        {
            if (result == null)
                throw new ArgumentNullException(nameof(result));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            //Если ошибок нет, продолжаем.
            if (!result.HasError)
                return true;

            ErrorType errorType = result.Error;

            //Ошибки авторизации выводим на странице авторизации.
            if (errorType == ErrorType.LogIn_InvalidCredentials || errorType == ErrorType.LogIn_AuthorizeError || errorType == ErrorType.HwidLimit)
                ShowLogIn(errorType);
            else
                //Выводим страницы с ошибкой и кнопкой "Повторить".
                ShowError(errorType, action);

            return false;
        }

        /// <summary>
        ///     Устарело ли приложение.
        /// </summary>
        /// <param name="versionInServer">Версия приложения на сервере.</param>
        /// <returns>Результат выполнения.</returns>
        private bool IsLauncherOutdated(Version versionInServer)
        {
            if (versionInServer == null)
                throw new ArgumentNullException(nameof(versionInServer));

            //Текущая версия приложения.
            var version = Assembly.GetEntryAssembly().GetName().Version;

            //Сравниваем версии.
            return versionInServer > version;
        }

        #region Методы обновления Launcher.

        /// <summary>
        ///     Скачивание и установка Launcher.
        /// </summary>
        private void DownloadAndInstallLauncher()
        {
            ThreadHelper.StartThread(RunLauncherUpdate, true);
        }

        #endregion

        #region Сервисные методы.

        /// <summary>
        ///     Отправка аналитики о запуске приложения.
        /// </summary>
        private void SendLaunchAnalytics()
        {
            if (!_auth.IsLogIn)
                return;

            //Данные о текущем устройстве.
            var deviceModel = _deviceService.GetDeviceModel();

            var analyticsResultModel = _server.LauncherAnalytics(deviceModel.GetDeviceHash());

            //Если нужно отправить данные о устройстве.
            if (!analyticsResultModel.HasError && analyticsResultModel.NeedSendDeviceData)
                _server.DeviceDataModel(deviceModel);

            //Отправка информации о запуске приложения.
            Injection.Resolve<IServerService>().License();

            LogAnalyticsEvent("Launcher_Start", null);

            ServiceLocator.AppAnalytics.Push();
        }

        /// <summary>
        ///     Проверка обновления лаунчера и запуск авторизации.
        /// </summary>
        private void CheckForUpdates()
        {
            ShowSyncProgress();

            //Инициализация Db.db файла.
            _server.Initialize();

            _pathService.DeleteTemp();

            //Проверяем обновление лаунчера.
            var result = _server.LauncherLastVersion();

            //Если лаунчер нуждается в обновлении.
            if (!result.HasError && IsLauncherOutdated(result.Version))
            {
                DownloadAndInstallLauncher();
                return;
            }

            //Авторизовался ли пользователь.
            if (_auth.IsLogIn)
                //Запускаем авторизацию.
                StartAuthorise();
            else
                //Выводим страницу входа.
                ShowLogIn();

            // The timer is started only after the update check passes. When an update is
            // downloaded, the method returns before this line and no periodic refresh runs.
            _timer.Start();
        }

        /// <summary>
        ///     Обработка изменения состояния синхронизации.
        /// </summary>
        /// <param name="isSynchronizing">Выполняется ли синхронизация.</param>
        private void OnSynchronizingChanged(bool isSynchronizing)
        {
            // Command availability depends on the sync flag, so commands are re-evaluated each
            // time it changes.
            base.InvalidateCommands();
        }

        /// <summary>
        ///     Авторизация.
        /// </summary>
        private void Authorise()
        {
            var result = _server.Authorise();

            if (HandleAuthoriseResult(result))
            {
                // Errors from the product and account requests are retried through StartAuthorise,
                // so Retry runs the whole authorisation again, not just the data requests.
                LoadAppsAndSession(HandleAuthoriseResult);
                SendLaunchAnalytics();
            }
        }

        /// <summary>
        ///     Обработка ответа авторизации.
        /// </summary>
        private bool HandleAuthoriseResult(ResultModel result)
        {
            //Обработка ответа.
            return HandleResult(result, StartAuthorise);
        }

        /// <summary>
        ///     Синхронизация сервера.
        /// </summary>
        private void SyncApps()
        {
            //Синхронизация.
            LoadAppsAndSession(HandleSyncResult);
        }

        /// <summary>
        ///     Обработка ответа синхронизации.
        /// </summary>
        private bool HandleSyncResult(ResultModel result)
        {
            //Обработка ответа.
            return HandleResult(result, RefreshSession);
        }

        /// <summary>
        ///     Скачивание и установка Launcher.
        /// </summary>
        private void RunLauncherUpdate()
        {
            #region Скачивание обновления, обновление лаунчера.

            //Отображаем панель загрузки обновления.
            var downloadModel = Injection.Resolve<DownloadProgress_MainViewModel>();
            InvokeOnDispatcher(() => Control = new DownloadProgress_UserControl(downloadModel));

            //Скачивание обновления.
            var downloadResult = _downloadInstallerService.Download(Config.LauncherKey, downloadModel.Download, true, Config.LauncherExe);

            //Если не получилось скачать обновление, выводим сообщение об ошибке.
            if (!downloadResult.IsSuccessDownload)
            {
                // On a failed download, Retry starts the whole update again on a new thread,
                // including a fresh progress panel.
                ShowError(downloadResult.Error, DownloadAndInstallLauncher);
                return;
            }

            #region Подготовка к обновлению.

            //Папка установщика.
            var installerFolder = Path.GetDirectoryName(downloadResult.FilePath);

            //Данные для запуска процесса обновления.
            var startInfo = new ProcessStartInfo();
            startInfo.FileName = downloadResult.FilePath;
            // The installer runs with no UI and receives the user's current interface language, so
            // the updated launcher starts in the same language.
            startInfo.Arguments = string.Format("/VERYSILENT /LANG={0}", Setting.User.General.Language);
            startInfo.WorkingDirectory = installerFolder;

            var updateSettings = Setting.App.Update;
            // These flags are saved by Setting.App.Close below, so the next start can tell that it
            // follows a launcher update and from which version.
            updateSettings.IsLauncherUpdated = true;
            updateSettings.FromVersion = Assembly.GetEntryAssembly().GetName().Version;

            //Если программа была свернута, то в будущем она будет восстановлена в свернутом состоянии.
            InvokeOnDispatcher(() =>
            {
                // GetMainWindow may return null, for example while closing. In that case
                // MinimizedState keeps its previous value.
                var window = GetMainWindow();
                if (window != null)
                    updateSettings.MinimizedState = window.WindowState == WindowState.Minimized;

                // The tray icon is removed before the process exits so no orphan icon is left in
                // the notification area.
                Injection.Resolve<TrayModule>().DisposeIcon();
            });

            // The single-instance lock is released before the installer starts, so the newly
            // installed launcher is not blocked by this process when it starts.
            App.ReleaseSingleInstance();

            //Сохраняем настройки.
            Setting.App.Close();

            //Запуск установщика.
            ProcessHelper.StartProcess(startInfo);

            //Закрываем программу.
            SystemHelper.InvokeOnUiThread(() =>
            {
                var application = App.Instance;
                if (application != null)
                    application.Shutdown();

                // Exit(0) follows Shutdown so that the process ends even if background threads
                // started by ThreadHelper would keep it alive.
                Environment.Exit(0);
            });

            #endregion

            #endregion
        }

        #endregion
        #endregion

        #region Сервисные методы.

        /// <summary>
        ///     Отображение прогресса синхронизации с сервером.
        /// </summary>
        private void ShowSyncProgress()
        {
            ShowProgress(() => JalriRen.Properties.Resources.Progress_TextBlock_SyncServer);
        }

        /// <summary>
        ///     Отображение панели прогресса.
        /// </summary>
        /// <param name="getText">Функция получения текста сообщения.</param>
        private void ShowProgress(Func<string> getText)
        {
            if (getText == null)
                throw new ArgumentNullException(nameof(getText));

            //Если прогресс уже отображается, выходим.
            if (Control is Progress_UserControl)
                return;

            var model = Injection.Resolve<Progress_MainViewModel>();
            model.Message = getText();

            InvokeOnDispatcher(() => Control = new Progress_UserControl(model));
        }

        /// <summary>
        ///     Вывод страницы ошибки.
        /// </summary>
        /// <param name="errorType">Тип ошибки.</param>
        /// <param name="action">Закрытая операция для повтора.</param>
        private void ShowError(ErrorType errorType, Action action)
        {
            // ErrorType.None is reserved for "no error" in ShowLogIn and cannot be shown on the
            // error page.
            if (errorType == ErrorType.None)
                throw new ArgumentException(string.Format("Недопустимый тип ошибки: {0}", errorType.ToString()), nameof(errorType));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            var model = Injection.Resolve<SystemError_MainViewModel>();
            model.ShowError(errorType, action);

            InvokeOnDispatcher(() =>
            {
                // The flag is cleared here as well so the Retry button's commands become available
                // straight away, before the finally in StartSynchronization runs.
                IsSynchronizing = false;
                Control = new SystemError_UserControl(model);
            });
        }

        /// <summary>
        ///     Отображение страницы авторизации.
        /// </summary>
        private void ShowLogIn(ErrorType errorType = ErrorType.None)
        {
            //Выводим страницу авторизации.
            var model = Injection.Resolve<LogIn_MainViewModel>();
            model.ReportError(errorType);
            // The email typed in this session takes priority. _auth.Email is used only when
            // nothing was entered yet.
            model.Email = string.IsNullOrEmpty(_userEmail) ? _auth.Email : _userEmail;

            InvokeOnDispatcher(() => Control = new LogIn_UserControl(model));
        }

        /// <summary>
        ///     Сохранение информации о сессии и загрузка информации о приложениях.
        /// </summary>
        /// <param name="models">Список приложений.</param>
        /// <param name="username">Имя пользователя.</param>
        private void SaveAndFillAppsSetting(List<AppModel> models, string username)
        {
            // An empty product list is treated as an error, although in practice the Single call
            // above already requires the launcher entry to be present.
            if (models == null || models.Count == 0)
                throw new ArgumentNullException(nameof(models), JalriRen.Properties.Resources.MainWindow_MessageBox_Text_SaveAndFillAppsSetting_EmptyModels);

            var model = Injection.Resolve<Apps_MainViewModel>();
            model.UpdateAppsFromModels(models, username);

            //Выводим приложения.
            InvokeOnDispatcher(() =>
            {
                #region Показ страницы.

                // A successful load resets the connection error counter before the app list is
                // shown.
                Setting.Session.ConnectionErrorsCount = 0;
                Control = new Apps_UserControl(model);

                #endregion
            });
        }

        /// <summary>
        ///     Срабатывание таймера.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            CheckSyncInterval();
        }

        #endregion
    }
}
