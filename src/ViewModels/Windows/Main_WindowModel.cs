/*
 * Top-level view model for the main window, holding the module set and desktop alerts handed in
 * through its constructor; Start then launches the update check, the host and the desktop alerts.
 */
#region Using Directives

using JalriRen.ViewModels.Common;

#endregion Using Directives

namespace JalriRen.ViewModels.Windows
{
	internal sealed class Main_WindowModel : BaseViewModel
	{
		#region Fields

		private readonly ModulesModel _modules;
		private readonly DesktopAlerts _desktopAlerts;

		#endregion Fields

		#region Public Properties

		public ModulesModel Modules => _modules;

		#endregion Public Properties

		#region Constructor

		public Main_WindowModel(DesktopAlerts desktopAlerts, ModulesModel modules)
		{
			_desktopAlerts = desktopAlerts;
			_modules = modules;
		}

		#endregion Constructor

		#region Public Methods

		public void Start()
		{
			// Starts the update check, the host and the desktop alerts, in that order.
			Modules.Main.StartCheckForUpdates();
			Modules.Host.StartHost();

			_desktopAlerts.Initialize();
		}

		#endregion Public Methods
	}
}
