/*
 * Holds the application's modules, all handed in through the constructor and exposed read-only. It
 * subscribes to the language service's culture change event and forwards each change to the main,
 * tray and settings modules; about, account, host and log-in get no call from here.
 */
#region Using Directives

using JalriRen.ViewModels.Windows.Main;
using JalriRen.ViewModels.Windows.Modules;
using JalriRen.Services.Single.Views;

#endregion Using Directives

namespace JalriRen.ViewModels.Windows
{
	internal sealed class ModulesModel
	{
		#region Private Fields

		private readonly MainModule _main;
		private readonly TrayModule _tray;
		private readonly SettingsModule _settings;
		private readonly AboutModule _about;
		private readonly AccountModule _account;
		private readonly HostModule _host;
		private readonly LogIn_MainViewModel _logIn;

		#endregion Private Fields

		#region Public Properties

		public MainModule Main => _main;
		public TrayModule Tray => _tray;
		public SettingsModule Settings => _settings;
		public AboutModule About => _about;
		public AccountModule Account => _account;
		public HostModule Host => _host;
		public LogIn_MainViewModel LogIn => _logIn;

		#endregion Public Properties

		#region Constructor

		public ModulesModel(MainModule main, TrayModule tray, SettingsModule settings, AboutModule about, AccountModule account, HostModule host, LogIn_MainViewModel logIn, ILangService langService)
		{
			_main = main;
			_tray = tray;
			_settings = settings;
			_about = about;
			_account = account;
			_host = host;
			_logIn = logIn;

			// The subscription gives the language service a reference to this instance.
			langService.CultureChanged += SetCultureChanged;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Runs on each CultureChanged raise, calling SetCultureChanged on main, tray and settings
		/// in that order.
		/// </summary>
		private void SetCultureChanged()
		{
			this.Main.SetCultureChanged();
			this.Tray.SetCultureChanged();
			this.Settings.SetCultureChanged();
		}

		#endregion Methods
	}
}
