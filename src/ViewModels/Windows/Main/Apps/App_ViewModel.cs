/*
 * Manages one downloadable desktop product for the main window. It works out whether the product
 * is installed and at which version from its exe file or its Windows uninstall registry key, and
 * offers install, update, start, repair, reset-settings and uninstall actions. After the
 * constructor, Initialize must be called to supply the alert, path and download-installer services
 * and the license facts. Initialize then builds the view states and starts a background pass that
 * installs, updates or launches the product. Long work runs on background threads through
 * ThreadHelper, and view state is replaced through InvokeOnDispatcher. The nested AppState,
 * ContentState and ActionState objects are built anew and assigned whole, and ActionState picks
 * which of three panels is visible: buttons, download progress or status text.
 */
namespace JalriRen.ViewModels.Windows.Main.Apps
{
	using Microsoft.Win32;
	using JalriRen.Components.Helpers;
	using JalriRen.Models.Web;
	using JalriRen.Properties;
	using JalriRen.Services.Single.Common;
	using JalriRen.Services.Web;
	using JalriRen.Types;
	using JalriRen.ViewModels.Common;
	using JalriRen.Views;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Telerik.Windows.Controls;

	/// <summary>
	/// Holds one product's identity, fixed at construction, plus license facts and service
	/// references that exist only after Initialize.
	/// </summary>
	internal sealed class App_ViewModel : BaseViewModel
	{
		public AppType AppType { get; }
		public Guid Guid { get; }
		public string Folder { get; }
		public string Exe { get; }
		public string Mutex { get; }
		public string Image { get; }
		public int ImageWidth { get; }
		/// <summary>
		/// The three services stay null until Initialize. SetAppState (through the path service),
		/// repair, update, install, uninstall and the manual link all use them, so Initialize must
		/// run before any of these.
		/// </summary>
		private DesktopAlerts _desktopAlerts;
		private IPathService _pathService;
		private IDownloadInstallerService _downloadInstallerService;
		public bool HasLicense { get; private set; } = false;
		public bool HasTrial { get; private set; } = false;
		/// <summary>
		/// Consulted only when neither a license nor a trial is active. It picks the "license
		/// expired" texts over the "trial expired" ones.
		/// </summary>
		private bool _hadLicense;
		public int DaysLeft { get; private set; } = 0;
		/// <summary>
		/// Newest version offered by the server as passed to Initialize. CanUpdate compares it with
		/// _installedVersion.
		/// </summary>
		private Version _lastVersion;
		/// <summary>
		/// Version for which the "update available" alert was last shown while the product was
		/// running, so that alert appears once per version.
		/// </summary>
		private Version _lastVersionAlerted;
		/// <summary>
		/// _isInstalled, _installedVersion, _appPath and _workingDirectory are reset and refilled
		/// together by SetAppFilesPath.
		/// </summary>
		private bool _isInstalled;
		private Version _installedVersion;
		private string _appPath;
		private string _workingDirectory;
		private App_ViewModel.AppState _app;
		private App_ViewModel.ContentState _content;
		private ErrorState _error;
		private App_ViewModel.ActionState _action;
		private DownloadModel _download;
		private string _status;

		public ICommand InstallCommand { get; }
		public ICommand UpdateCommand { get; }
		public ICommand StartCommand { get; }
		public ICommand BuyCommand { get; }
		public ICommand RepairCommand { get; }
		public ICommand ResetAllSettingsCommand { get; }
		public ICommand UninstallCommand { get; }
		public ICommand LogoUrlCommand { get; }
		public ICommand DownloadManualUrlCommand { get; }
		public ICommand ContactUsUrlCommand { get; }
		public ICommand HideErrorMessageCommand { get; }

		public App_ViewModel(AppType appType, Guid guid,
			string folder, string exe, string mutex, string image, int imageWidth)
		{
			this.AppType = appType;
			this.Guid = guid;
			this.Folder = folder;
			this.Exe = exe;
			this.Mutex = mutex;
			this.Image = image;
			this.ImageWidth = imageWidth;
			#region Command
			this.InstallCommand = new RelayCommand(
				this.OnInstallCommand);
			this.UpdateCommand = new RelayCommand(
				this.OnUpdateCommand);
			this.StartCommand = new RelayCommand(
				this.OnStartCommand);
			this.BuyCommand = new RelayCommand(
				this.OnBuyCommand);
			this.RepairCommand = new RelayCommand(
				this.OnRepairCommand);
			this.ResetAllSettingsCommand = new RelayCommand(
				this.OnResetAllSettingsCommand);
			this.UninstallCommand = new RelayCommand(
				this.OnUninstallCommand);
			this.LogoUrlCommand = new RelayCommand(
				this.OnLogoUrlCommand);
			this.DownloadManualUrlCommand = new RelayCommand(
				this.OnDownloadManualUrlCommand);
			this.ContactUsUrlCommand = new RelayCommand(
				this.OnContactUsUrlCommand);
			this.HideErrorMessageCommand = new RelayCommand(
				this.OnHideErrorMessageCommand);
			#endregion
			// The constructor leaves a neutral view: no error, the buttons panel and an empty
			// download model. App and Content stay null until Initialize.
			this.SetError(ErrorType.None);
			this.ShowButtons();
			this.Download = new DownloadModel();
		}

		public void Initialize(DesktopAlerts desktopAlerts,
			IPathService pathService, IDownloadInstallerService downloadInstallerService,
			bool hasLicense, bool hadLicense, bool hasTrial,
			int daysLeft, Version lastVersion)
		{
			this._desktopAlerts = desktopAlerts;
			this._pathService = pathService;
			this._downloadInstallerService = downloadInstallerService;
			this.HasLicense = hasLicense;
			this._hadLicense = hadLicense;
			this.HasTrial = hasTrial;
			this.DaysLeft = daysLeft;
			this._lastVersion = lastVersion;
			// SetAppState must come after the services are stored, since it asks the path service
			// where the exe lives.
			this.SetAppState();
			this.SetContentState();
			// The auto-install flag is read before the background thread starts. InstallIfMissing
			// then skips the install-and-start path for products listed in it.
			bool isAutoInstall = Setting.App.Instance.AutoInstall.Contains(this.Guid.ToString());
			// The automatic pass runs only while the buttons panel is active, so it is skipped if
			// a download or status panel is showing.
			if (!this.Action.HideButtons)
			{
				ThreadHelper.StartThread(() =>
				{
					bool isRun = false;
					string args = string.Empty;
					// A launch request queued in the session for this product is taken once.
					// Clearing the key and arguments stops InstallIfMissing and any later reader
					// from acting on it again.
					if (Setting.Session.ProgramKey == this.Guid)
					{
						isRun = true;
						args = Setting.Session.Args;
						Setting.Session.ProgramKey = Guid.Empty;
						Setting.Session.Args = string.Empty;
					}
					// Because the session request was cleared just above, an install made here
					// does not start the product. The start happens further down, once
					// App.CanStart allows it.
					this.InstallIfMissing(isAutoInstall);
					if (this.CanUpdate())
					{
						// The update is applied at once only when the product is not running.
						// Otherwise the user gets an alert and the running copy is left alone.
						if (!this.IsRun())
						{
							// needStart carries the session request, so a launch asked for at
							// startup happens after the update.
							this.DownloadAndInstall(true, isRun, args);
							return;
						}
						if (this._lastVersionAlerted != this._lastVersion)
						{
							this._desktopAlerts.ShowAlert(string.Format(Resources.DesktopAlert_Apps_HeaderFormat_NewUpdateAvailable, this.Folder), string.Format(Resources.DesktopAlert_Apps_ContentFormat_NewUpdateAvailable, this.Folder), () =>
							{
								// Clicking the alert calls RefreshWindowState on the main window,
								// if there is one.
								MainWindow mainWindow = base.GetMainWindow();
								if (mainWindow == null)
								{
									return;
								}
								mainWindow.RefreshWindowState();
							}, 7000);
							this._lastVersionAlerted = this._lastVersion;
						}
						return;
					}
					// With no update pending, a queued session launch starts the product only when
					// the license or trial permits it, as recorded in App.CanStart.
					if (isRun && this.App.CanStart)
					{
						this.StartApp(args);
					}
				}, true);
			}
		}

		/// <summary>
		/// Returns true only when the product was launched. An available update is started
		/// instead, but still returns false.
		/// </summary>
		public bool TryStart()
		{
			if (!this.Action.HideButtons
				&& this.App.CanStart)
			{
				this.OnStartCommand(null);
				return true;
			}
			if (!this.Action.HideButtons
				&& this.CanUpdate())
			{
				this.OnUpdateCommand(null);
			}
			return false;
		}

		/// <summary>
		/// Labels and content come from localized resources, so both states are rebuilt for the new
		/// culture. The error object re-reads its own text.
		/// </summary>
		public override void SetCultureChanged()
		{
			this.SetAppState();
			this.SetContentState();
			this.Error.SetCultureChanged();
		}

		/// <summary>
		/// The parameter vetoes the install: if it is true, or the exe or registry entry was found,
		/// nothing happens. Otherwise a queued session launch for this product is consumed and
		/// passed on, so the fresh install can start it.
		/// </summary>
		public void InstallIfMissing(bool isInstalled)
		{
			if (this._isInstalled || isInstalled)
			{
				return;
			}
			string args = string.Empty;
			bool isRun = false;
			if (Setting.Session.ProgramKey == this.Guid)
			{
				isRun = true;
				args = Setting.Session.Args;
				Setting.Session.ProgramKey = Guid.Empty;
				Setting.Session.Args = string.Empty;
			}
			this.DownloadAndInstall(false, isRun, args);
		}

		/// <summary>
		/// Built anew by SetAppState and assigned here. It carries the versions, the expiry text
		/// and the main action button.
		/// </summary>
		public App_ViewModel.AppState App
		{
			get
			{
				return this._app;
			}
			private set
			{
				this.SetProperty(ref this._app, value, nameof(App), null);
			}
		}

		/// <summary>
		/// Set only by SetContentState, from this product's resource strings.
		/// </summary>
		public App_ViewModel.ContentState Content
		{
			get
			{
				return this._content;
			}
			private set
			{
				this.SetProperty(ref this._content, value, nameof(Content), null);
			}
		}

		public ErrorState Error
		{
			get
			{
				return this._error;
			}
			private set
			{
				this.SetProperty(ref this._error, value, nameof(Error), null);
			}
		}

		/// <summary>
		/// Which panel is visible. It is replaced only through ShowButtons, InitDownloading and
		/// SetStatus.
		/// </summary>
		public App_ViewModel.ActionState Action
		{
			get
			{
				return this._action;
			}
			private set
			{
				this.SetProperty(ref this._action, value, nameof(Action), null);
			}
		}

		/// <summary>
		/// A new model is assigned before each download, so progress is reported into a fresh
		/// object.
		/// </summary>
		public DownloadModel Download
		{
			get
			{
				return this._download;
			}
			private set
			{
				this.SetProperty(ref this._download, value, nameof(Download), null);
			}
		}

		public string Status
		{
			get
			{
				return this._status;
			}
			private set
			{
				this.SetProperty(ref this._status, value, nameof(Status), null);
			}
		}

		/// <summary>
		/// Starts the product with no arguments on a background thread. StartApp shows a status,
		/// then restores the buttons when it is done.
		/// </summary>
		private void OnStartCommand(object param)
		{
			this.LogAnalyticsEvent("StartCommand", this.AppType);
			ThreadHelper.StartThread(() =>
			{
				this.StartApp(null);
			}, true);
		}

		/// <summary>
		/// needStart is true, so after a successful install the product is launched if the license
		/// or trial allows it.
		/// </summary>
		private void OnInstallCommand(object param)
		{
			this.LogAnalyticsEvent("InstallCommand", this.AppType);
			ThreadHelper.StartThread(() =>
			{
				this.DownloadAndInstall(false, true, null);
			}, true);
		}

		/// <summary>
		/// Refuses while the product is running and shows an alert instead. No analytics event is
		/// logged here, because DownloadAndInstall logs UpdateApp for updates.
		/// </summary>
		private void OnUpdateCommand(object param)
		{
			if (this.IsRun())
			{
				this.ShowAlertDialog(() =>
				{
					return Resources.Alert_Apps_IsRunningOnUpdate;
				}, null, null);
				return;
			}
			ThreadHelper.StartThread(() =>
			{
				this.DownloadAndInstall(true, true, null);
			}, true);
		}

		/// <summary>
		/// The page address is the resource Url_Apps_&lt;AppType&gt;_Buy, read through GetUrl.
		/// </summary>
		private void OnBuyCommand(object param)
		{
			this.LogAnalyticsEvent("BuyCommand", this.AppType);
			this.GoUrl(this.GetUrl("Buy"));
		}

		private void OnRepairCommand(object param)
		{
			this.LogAnalyticsEvent("RepairCommand", this.AppType);
			// Checked before anything is removed. Repair shows no confirmation dialog.
			if (this.IsRun())
			{
				this.ShowAlertDialog(() =>
				{
					return Resources.Alert_Apps_IsRunningOnRepair;
				}, null, null);
				return;
			}
			// Repair uninstalls, removes the app folder and reinstalls. It passes CanUpdate as
			// isUpdate, so an outdated product comes back at the latest version and is logged as
			// an update.
			ThreadHelper.StartThread(() =>
			{
				this.SetStatus(Resources.Apps_Status_TextBlock_Unistalling);
				this.Uninstall();
				IOHelper.TryRemove(this._pathService.GetAppFolderPath(this.Folder));
				this.DownloadAndInstall(this.CanUpdate(), false, null);
			}, true);
		}

		/// <summary>
		/// Works in two steps: an alert if the product is running, then a confirmation dialog whose
		/// close handler removes the setting folders.
		/// </summary>
		private void OnResetAllSettingsCommand(object param)
		{
			this.LogAnalyticsEvent("ResetAllSettingsCommand", this.AppType);
			if (this.IsRun())
			{
				this.ShowAlertDialog(() =>
				{
					return Resources.Alert_Apps_IsRunningOnResetAllSettings;
				}, null, null);
				return;
			}
			this.ShowConfirmDialog(() =>
			{
				return string.Format(Resources.Confirm_Apps_TextFormat_ResetAllSettings, this.Folder);
			}, delegate (object o, WindowClosedEventArgs ev)
			{
				if (ev.DialogResult == true)
				{
					// Checked again after confirmation, since the product may have been started
					// while the dialog was open.
					if (this.IsRun())
					{
						this.ShowAlertDialog(() =>
						{
							return Resources.Alert_Apps_IsRunningOnResetAllSettings;
						}, null, null);
						return;
					}
					this.SetError(ErrorType.None);
					string settingFolderLocal = this._pathService.GetSettingFolderPath(this.Folder, true);
					string settingFolderRoaming = this._pathService.GetSettingFolderPath(this.Folder, false);
					// TryRemove's results are not used. Existence is checked afterwards instead,
					// and if either the local or the roaming folder remains, an error is shown and
					// no success alert follows.
					IOHelper.TryRemove(settingFolderLocal);
					IOHelper.TryRemove(settingFolderRoaming);
					if (Directory.Exists(settingFolderLocal)
						|| Directory.Exists(settingFolderRoaming))
					{
						this.SetError(ErrorType.App_RemoveAllSettingsError);
						return;
					}
					this._desktopAlerts.ShowAlert(string.Format(Resources.DesktopAlert_Apps_HeaderFormat_ResetAllSettings, this.Folder), string.Format(Resources.DesktopAlert_Apps_ContentFormat_ResetAllSettings, this.Folder), null, 7000);
				}
			}, null, null);
		}

		/// <summary>
		/// Same running check and confirmation pattern as reset, but the uninstaller itself runs on
		/// a background thread.
		/// </summary>
		private void OnUninstallCommand(object param)
		{
			this.LogAnalyticsEvent("UninstallCommand", this.AppType);
			if (this.IsRun())
			{
				this.ShowAlertDialog(() =>
				{
					return Resources.Alert_Apps_IsRunningOnUninstall;
				}, null, null);
				return;
			}
			this.ShowConfirmDialog(() =>
			{
				return string.Format(Resources.Confirm_Apps_TextFormat_Uninstall, this.Folder);
			}, delegate (object confirmSender, WindowClosedEventArgs ev)
			{
				if (ev.DialogResult == true)
				{
					if (this.IsRun())
					{
						this.ShowAlertDialog(() =>
						{
							return Resources.Alert_Apps_IsRunningOnUninstall;
						}, null, null);
						return;
					}
					// Error and state changes inside this thread go through InvokeOnDispatcher,
					// while SetStatus dispatches on its own.
					ThreadHelper.StartThread(() =>
					{
						bool uninstalled = false;
						this.InvokeOnDispatcher(() =>
						{
							this.SetError(ErrorType.None);
						});
						this.SetStatus(Resources.Apps_Status_TextBlock_Unistalling);
						uninstalled = this.Uninstall();
						this.InvokeOnDispatcher(() =>
						{
							// State is rebuilt whether or not the uninstaller succeeded, so the
							// tile shows what is actually on disk and in the registry.
							this.SetAppState();
							this.ShowButtons();
							if (!uninstalled)
							{
								this.SetError(ErrorType.App_RemoveError);
							}
						});
					}, true);
				}
			}, null, null);
		}

		private void OnLogoUrlCommand(object param)
		{
			this.LogAnalyticsEvent("LogoUrlCommand", this.AppType);
			this.GoUrl(this.GetUrl("Main"));
		}

		private void OnDownloadManualUrlCommand(object param)
		{
			this.LogAnalyticsEvent("DownloadManualUrlCommand", this.AppType);
			// The manual download address comes from the installer service for this product's
			// Guid.
			this.GoUrl(this._downloadInstallerService.GetManualDownloadURL(this.Guid));
		}

		private void OnContactUsUrlCommand(object param)
		{
			this.LogAnalyticsEvent("ContactUsUrlCommand", this.AppType);
			this.GoUrl(Resources.URL_Apps_ErrorPanel_ContactUs);
		}

		private void OnHideErrorMessageCommand(object param)
		{
			this.LogAnalyticsEvent("HideErrorMessageCommand", this.AppType);
			this.SetError(ErrorType.None);
		}

		/// <summary>
		/// Dispatched because callers run on both the UI thread and background threads.
		/// </summary>
		private void ShowButtons()
		{
			this.InvokeOnDispatcher(() =>
			{
				this.Action = ActionState.Buttons;
			});
		}

		/// <summary>
		/// Clears any error left from before and switches to the progress panel ahead of a new
		/// download.
		/// </summary>
		private void InitDownloading()
		{
			this.InvokeOnDispatcher(() =>
			{
				this.SetError(ErrorType.None);
				this.Action = ActionState.Downloading;
			});
		}

		/// <summary>
		/// Empty status text throws. Any error is cleared, because the status panel replaces the
		/// current view.
		/// </summary>
		private void SetStatus(string status)
		{
			if (string.IsNullOrEmpty(status))
			{
				throw new ArgumentNullException("status");
			}
			this.InvokeOnDispatcher(() =>
			{
				this.SetError(ErrorType.None);
				this.Status = status;
				this.Action = ActionState.Status;
			});
		}

		/// <summary>
		/// Re-reads install state from disk and registry, then fills a new AppState. Main action: a
		/// product that is not installed gets Install, and an installed product with CanUpdate gets
		/// Update. Otherwise it gets Start, which is wired only when there is a license or trial;
		/// without one the button has text but no command, and SetCanStartError shows the expired
		/// text and disables it.
		/// </summary>
		private void SetAppState()
		{
			this.SetAppFilesPath();
			bool canUpdate = this.CanUpdate();
			bool hasAccess = false || this.HasLicense || this.HasTrial;
			// The server version is hidden only for an installed, up-to-date product. Before
			// installation it is labelled as the current version; for an outdated install it is
			// labelled as the new version.
			App_ViewModel.AppState state = new App_ViewModel.AppState()
			{
				HideInstalledVersion = !this._isInstalled,
				HideServerVersion = canUpdate == false && this._isInstalled == true,
			};
			if (!state.HideInstalledVersion)
			{
				// The version is shown with the parts it has; it is null when the exe exists but has
				// no file version and no registry entry.
				state.InstalledVersion = this._installedVersion?.ToString();
			}
			if (!state.HideServerVersion)
			{
				state.ServerVersionLabel = this._isInstalled
					? Resources.Apps_TextBlock_NewVersion
					: Resources.Apps_TextBlock_CurrentVersion;
				state.ServerVersion = this._lastVersion.ToString();
			}
			if (hasAccess)
			{
				state.AccessExpiresLabel = this.HasLicense
					? Resources.Apps_TextBlock_LincenseExpires
					: Resources.Apps_TextBlock_TrialExpires;
			}
			else
			{
				state.AccessExpiresLabel = this._hadLicense
					? Resources.Apps_TextBlock_LincenseExpired
					: Resources.Apps_TextBlock_TrialExpired;
			}
			DateTime now = DateTime.Now;
			// DaysLeft is added to the local date now and formatted as two-digit day, month and
			// year. A value of 0 shows today, and the same date is used under both the "expires"
			// and "expired" labels.
			state.AccessExpiresDate = (now.AddDays(this.DaysLeft)).ToString("dd.MM.yy");
			if (this._isInstalled)
			{
				if (canUpdate)
				{
					state.CurrentActionCommand = this.UpdateCommand;
					state.CurrentActionCommandText = Resources.Apps_Button_Update;
				}
				else
				{
					state.CurrentActionCommandText = Resources.Apps_Button_Start;
					if (hasAccess)
					{
						state.CurrentActionCommand = this.StartCommand;
						state.CanStart = true;
					}
					else
					{
						state.SetCanStartError(this._hadLicense
							? Resources.Apps_StartError_TextBlock_LincenseIsExpired
							: Resources.Apps_StartError_TextBlock_TrialIsExpired);
					}
				}
			}
			else
			{
				state.CurrentActionCommand = this.InstallCommand;
				state.CurrentActionCommandText = Resources.Apps_Button_Install;
			}

			// Repair is offered only for an installed product.
			state.HideRepair = !this._isInstalled;
			this.App = state;
		}

		/// <summary>
		/// Builds the content from three resources for this AppType: Slogan, CONTENT, and
		/// APPS_LINKS, whose non-blank lines have the form caption=url.
		/// </summary>
		private void SetContentState()
		{
			Dictionary<String, Uri> links = new Dictionary<string, Uri>();
			string appLinks = this.GetString("APPS_LINKS");
			// A missing resource is treated as empty, which then fails the count check below.
			if (appLinks == null)
			{
				appLinks = string.Empty;
			}
			using (StringReader reader = new StringReader(appLinks))
			{
				while (reader.Peek() >= 0)
				{
					string line = reader.ReadLine();
					line = line == null ? null : line.Trim();
					if (string.IsNullOrEmpty(line))
					{
						continue;
					}
					// Only the first '=' splits the line, so a URL that contains '=' keeps it. A
					// line without any '=' throws.
					int index = line.IndexOf("=");
					if (index == -1)
					{
						throw new ArgumentException("Wrong format the key=value, separator index: " + index);
					}
					// The text before '=' is the caption. The two-character sequences backslash-t
					// and backslash-n become a real tab and newline, so a caption typed as A,
					// backslash, n, B shows A and B on two lines.
					string value = line.Substring(0, index).Trim().Replace("\\t", "\t").Replace("\\n", "\n");
					string valueUrl = line.Substring(index + 1).Trim();
					// Dictionary.Add throws on a repeated caption, and new Uri throws on a value
					// that is not an absolute URI.
					links.Add(value, new Uri(valueUrl));
				}
			}
			// At least one link is required, so an empty or absent list throws.
			if (links.Count == 0)
			{
				throw new ArgumentNullException("links");
			}
			this.InvokeOnDispatcher(() =>
			{
				// Captions and addresses are HTML-encoded and wrapped in anchor tags, one per
				// line. The result goes to CreateLinkedTextBlock, just like the CONTENT text.
				string linksText = string.Join("\n", links.Select(pair =>
				{
					string key = WebUtility.HtmlEncode(pair.Key);
					string url = WebUtility.HtmlEncode(pair.Value.AbsoluteUri);
					return string.Concat(new string[] { "<a href=\"", url, "\">", key, "</a>" });
				}));
				// ContentState rejects null arguments, so a missing Slogan resource throws here.
				this.Content = new App_ViewModel.ContentState(
					this.GetString("Slogan"), this.CreateLinkedTextBlock(this.GetString("CONTENT")),
					this.CreateLinkedTextBlock(linksText));
			});
		}

		/// <summary>
		/// Always assigns a new error object, even for None.
		/// </summary>
		private void SetError(ErrorType errorType = ErrorType.None)
		{
			this.Error = new ErrorState(errorType);
		}

		/// <summary>
		/// Shared worker for install, update and repair, run on background threads. After a
		/// successful download it wipes and recreates the app folder and runs the installer. If
		/// needStart is set and the install worked, it rebuilds state and starts the product; every
		/// other path ends by rebuilding state and showing the buttons.
		/// </summary>
		private void DownloadAndInstall(bool isUpdate = true, bool needStart = false, string args = null)
		{
			if (isUpdate)
			{
				this.LogAnalyticsEvent("UpdateApp", this.AppType);
			}
			// A fresh DownloadModel is assigned before the service's Download receives the backing
			// field, so progress goes to the model the view is bound to.
			this.Download = new DownloadModel();
			this.InitDownloading();
			DownloadingResult downloadingResult = this._downloadInstallerService.Download(
				this.Guid, this._download, isUpdate, this.Exe);
			if (downloadingResult.IsSuccessDownload)
			{
				if (isUpdate)
				{
					this.SetStatus(Resources.Apps_Status_TextBlock_Updating);
				}
				else
				{
					this.SetStatus(Resources.Apps_Status_TextBlock_Instaling);
				}
				// The app folder is deleted and recreated before the installer runs, so files from
				// an earlier version do not remain there.
				string appFolderPath = this._pathService.GetAppFolderPath(this.Folder);
				IOHelper.TryRemove(appFolderPath);
				this._pathService.CheckoutFolder(appFolderPath);
				bool isInstalled = this._downloadInstallerService.Install(downloadingResult.FilePath);
				if (!isInstalled)
				{
					// An install failure shows an error. A successful update shows an alert whose
					// click opens this product's WhatsNew page.
					this.SetError(ErrorType.App_InstallError);
				}
				else if (isUpdate)
				{
					this._desktopAlerts.ShowAlert(string.Format(Resources.DesktopAlert_Apps_HeaderFormat_Updated, this.Folder), string.Format(Resources.DesktopAlert_Apps_ContentFormat_Updated, this.Folder), () =>
					{
						this.GoUrl(this.GetUrl("WhatsNew"));
					}, 7000);
				}
				if (isInstalled && needStart)
				{
					// App is rebuilt first so CanStart reflects the new files and the license.
					// StartApp restores the buttons itself, which is why this path returns early.
					this.InvokeOnDispatcher(() =>
					{
						this.SetAppState();
					});
					if (this.App.CanStart)
					{
						this.StartApp(args);
						return;
					}
				}
			}
			else
			{
				// A failed download shows the error type reported by the service.
				this.SetError(downloadingResult.Error);
			}
			this.InvokeOnDispatcher(() =>
			{
				this.SetAppState();
				this.ShowButtons();
			});
		}

		/// <summary>
		/// Shows the launching status and starts the exe at the path-service location, using the
		/// given arguments and the working directory from SetAppFilesPath. It then rebuilds state
		/// and restores the buttons, whether or not the start worked.
		/// </summary>
		private void StartApp(string args = null)
		{
			this.SetStatus(Resources.Apps_Status_TextBlock_Launching);
			string exePath = this.GetAppPath();
			if (File.Exists(exePath))
			{
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = exePath;
				startInfo.Arguments = args;
				startInfo.WorkingDirectory = this._workingDirectory;
				Process process = ProcessHelper.StartProcess(startInfo);
				// No process object is a start error. Responding is read immediately after start:
				// a process that has not yet shown a window, or has already exited, may be
				// reported as a start error.
				if (process == null || !process.Responding)
				{
					this.SetError(ErrorType.App_StartError);
				}
			}
			else
			{
				this.SetError(ErrorType.App_StartError);
			}
			this.InvokeOnDispatcher(() =>
			{
				this.SetAppState();
				this.ShowButtons();
			});
		}

		/// <summary>
		/// Returns false when the registry has no uninstall command. Otherwise the installer
		/// service runs that command and its result is returned.
		/// </summary>
		private bool Uninstall()
		{
			string uninstallString = this.GetUninstallString();
			if (string.IsNullOrEmpty(uninstallString))
			{
				return false;
			}
			return this._downloadInstallerService.Uninstall(uninstallString);
		}

		/// <summary>
		/// Resets the install fields, then tries the exe first: an existing file with a file
		/// version yields installed, version, path and folder. Without that version, or without the
		/// file, the LocalMachine uninstall key is read for DisplayVersion and InstallLocation.
		/// </summary>
		private void SetAppFilesPath()
		{
			this._isInstalled = false;
			this._installedVersion = null;
			this._appPath = null;
			this._workingDirectory = null;
			string path = this._pathService.GetAppPath(this.Folder, this.Exe);
			if (File.Exists(path))
			{
				this._isInstalled = true;
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
				// An exe with no FileVersion still counts as installed, but the version is looked
				// up in the registry.
				if (!string.IsNullOrEmpty(versionInfo.FileVersion))
				{
					this._installedVersion = new Version(versionInfo.FileVersion);
					this._appPath = path;
					this._workingDirectory = Path.GetDirectoryName(path);
					return;
				}
			}
			// Any exception is swallowed, and the fields stay as far as they got. An unparsable or
			// missing DisplayVersion leaves the version null. A missing InstallLocation makes
			// Path.Combine throw after the version is set, so _isInstalled is not set there.
			try
			{
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(this.GetUninstallNamePath()))
				{
					if (registryKey != null)
					{
						this._installedVersion = new Version((string)registryKey.GetValue("DisplayVersion"));
						this._workingDirectory = (string)registryKey.GetValue("InstallLocation");
						this._appPath = Path.Combine(this._workingDirectory, this.Exe);
						this._isInstalled = true;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Always the path-service location. The registry InstallLocation is not used here.
		/// </summary>
		private string GetAppPath()
		{
			return this._pathService.GetAppPath(this.Folder, this.Exe);
		}

		/// <summary>
		/// Reads UninstallString from the current user's hive and trims whitespace, then double
		/// quotes, from both ends, so "X" becomes X. It returns empty when the key or value is
		/// missing or reading fails.
		/// </summary>
		private string GetUninstallString()
		{
			try
			{
				using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(this.GetUninstallNamePath()))
				{
					if (registryKey != null)
					{
						string uninstallString = (string)registryKey.GetValue("UninstallString");
						if (!string.IsNullOrEmpty(uninstallString))
						{
							return uninstallString.Trim().Trim(new char[] { '"' });
						}
					}
				}
			}
			catch
			{
			}
			return string.Empty;
		}

		/// <summary>
		/// The same key name under Uninstall, built from the upper-cased Guid, is opened in
		/// LocalMachine by SetAppFilesPath and in CurrentUser by GetUninstallString.
		/// </summary>
		private string GetUninstallNamePath()
		{
			return string.Format("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\NORRITRO_{0}", this.Guid.ToString().ToUpper());
		}

		/// <summary>
		/// Running means some process named like the exe without its extension has a main module
		/// path equal to the expected exe path, ignoring case. It returns false when the exe is
		/// absent or any process query throws.
		/// </summary>
		private bool IsRun()
		{
			string exePath = GetAppPath();
			if (File.Exists(exePath))
			{
				try
				{
					return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(this.Exe)).Where(delegate (Process p)
					{
						ProcessModule module = p.MainModule;
						string path = null;
						if (module != null)
						{
							path = module.FileName;
						}
						return !string.IsNullOrEmpty(path) && string.Equals(path, exePath, StringComparison.OrdinalIgnoreCase);
					}).ToList<Process>().Count != 0;
				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// True only for an installed product with both versions known and the server version
		/// strictly greater. Installed 1.2.0 against server 1.2.1 gives true, and equal versions
		/// give false. Version treats missing parts as lower, so 1.2 is below 1.2.0.
		/// </summary>
		private bool CanUpdate()
		{
			return this._isInstalled && this._lastVersion != null && this._installedVersion != null && this._lastVersion > this._installedVersion;
		}

		/// <summary>
		/// Looks up the resource Apps_&lt;AppType name&gt;_&lt;key&gt;, for example with key
		/// Slogan. ResourceManager returns null for a name it does not have.
		/// </summary>
		private string GetString(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}
			return Resources.ResourceManager.GetString(string.Format("Apps_{0}_{1}", this.AppType, key));
		}

		/// <summary>
		/// Same pattern with the prefix Url_Apps, used here for the Main, Buy and WhatsNew pages.
		/// </summary>
		private string GetUrl(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}
			return Resources.ResourceManager.GetString(string.Format("Url_Apps_{0}_{1}", this.AppType, key));
		}

		/// <summary>
		/// Plain data for the view, filled anew by each SetAppState call. The main action starts
		/// enabled, and repair and the start error start hidden.
		/// </summary>
		internal sealed class AppState
		{
			private bool hideInstalledVersion;
			private string installedVersion;
			private bool hideServerVersion;
			private string serverVersionLabel;
			private string serverVersion;
			private string accessExpiresLabel;
			private string accessExpiresDate;
			private ICommand currentActionCommand;
			private string currentActionCommandText;
			private bool isEnabledCurrentAction = true;
			private bool canStart;
			private bool hideRepair = true;
			private bool hideCanStartError = true;
			private string canStartError;
			public bool HideInstalledVersion
			{
				get
				{
					return hideInstalledVersion;
				}
				set
				{
					hideInstalledVersion = value;
				}
			}
			public string InstalledVersion
			{
				get
				{
					return installedVersion;
				}
				set
				{
					installedVersion = value;
				}
			}
			public bool HideServerVersion
			{
				get
				{
					return hideServerVersion;
				}
				set
				{
					hideServerVersion = value;
				}
			}
			public string ServerVersionLabel
			{
				get
				{
					return serverVersionLabel;
				}
				set
				{
					serverVersionLabel = value;
				}
			}
			public string ServerVersion
			{
				get
				{
					return serverVersion;
				}
				set
				{
					serverVersion = value;
				}
			}
			public string AccessExpiresLabel
			{
				get
				{
					return accessExpiresLabel;
				}
				set
				{
					accessExpiresLabel = value;
				}
			}
			public string AccessExpiresDate
			{
				get
				{
					return accessExpiresDate;
				}
				set
				{
					accessExpiresDate = value;
				}
			}
			public ICommand CurrentActionCommand
			{
				get
				{
					return currentActionCommand;
				}
				set
				{
					currentActionCommand = value;
				}
			}
			public string CurrentActionCommandText
			{
				get
				{
					return currentActionCommandText;
				}
				set
				{
					currentActionCommandText = value;
				}
			}
			public bool IsEnabledCurrentAction
			{
				get
				{
					return isEnabledCurrentAction;
				}
				private set
				{
					isEnabledCurrentAction = value;
				}
			}
			public bool CanStart
			{
				get
				{
					return canStart;
				}
				set
				{
					canStart = value;
				}
			}
			public bool HideRepair
			{
				get
				{
					return hideRepair;
				}
				set
				{
					hideRepair = value;
				}
			}
			public bool HideCanStartError
			{
				get
				{
					return hideCanStartError;
				}
				private set
				{
					hideCanStartError = value;
				}
			}
			public string CanStartError
			{
				get
				{
					return canStartError;
				}
				private set
				{
					canStartError = value;
				}
			}
			/// <summary>
			/// Null or empty text hides the error and enables the main action. Any other text shows
			/// the error and disables the action.
			/// </summary>
			public void SetCanStartError(string error)
			{
				HideCanStartError = string.IsNullOrEmpty(error);
				IsEnabledCurrentAction = HideCanStartError;
				if (!HideCanStartError)
				{
					CanStartError = error;
				}
			}
			public AppState()
			{
			}
		}

		/// <summary>
		/// Immutable once built, and all three parts are required.
		/// </summary>
		internal sealed class ContentState
		{
			private readonly string slogan;
			private readonly TextBlock description;
			private readonly TextBlock links;
			public string Slogan
			{
				get
				{
					return slogan;
				}
			}
			public TextBlock Description
			{
				get
				{
					return description;
				}
			}
			public TextBlock Links
			{
				get
				{
					return links;
				}
			}
			public ContentState(string slogan, TextBlock description, TextBlock links)
			{
				if (slogan == null)
				{
					throw new ArgumentNullException(nameof(slogan));
				}
				this.slogan = slogan;
				if (description == null)
				{
					throw new ArgumentNullException(nameof(description));
				}
				this.description = description;
				if (links == null)
				{
					throw new ArgumentNullException(nameof(links));
				}
				this.links = links;
			}
		}

		/// <summary>
		/// Each static property returns a new instance with exactly one panel visible. All flags
		/// start hidden and the constructor is private, so these three are the only states.
		/// </summary>
		internal sealed class ActionState
		{
			public static App_ViewModel.ActionState Buttons
			{
				get
				{
					App_ViewModel.ActionState actionState = new App_ViewModel.ActionState();
					actionState.HideButtons = false;
					return actionState;
				}
			}
			public static App_ViewModel.ActionState Downloading
			{
				get
				{
					App_ViewModel.ActionState actionState = new App_ViewModel.ActionState();
					actionState.HideDownloading = false;
					return actionState;
				}
			}
			public static App_ViewModel.ActionState Status
			{
				get
				{
					App_ViewModel.ActionState actionState = new App_ViewModel.ActionState();
					actionState.HideStatus = false;
					return actionState;
				}
			}
			private bool hideButtons = true;
			private bool hideDownloading = true;
			private bool hideStatus = true;
			private ActionState()
			{
			}
			public bool HideButtons
			{
				get
				{
					return hideButtons;
				}
				private set
				{
					hideButtons = value;
				}
			}
			public bool HideDownloading
			{
				get
				{
					return hideDownloading;
				}
				private set
				{
					hideDownloading = value;
				}
			}
			public bool HideStatus
			{
				get
				{
					return hideStatus;
				}
				private set
				{
					hideStatus = value;
				}
			}
		}
	}
}
