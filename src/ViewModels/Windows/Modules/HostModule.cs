/*
 * Connects the host service's requests to the UI. An open-launcher request refreshes the session
 * and restores the main window's state, and an update request does the same after one extra
 * session refresh. The handlers are subscribed in the constructor, and StartHost starts the
 * service.
 */
using JalriRen.Services.Single.Communication;

namespace JalriRen.ViewModels.Windows.Modules
{
    internal sealed class HostModule : BaseViewModel
    {
        private readonly MainModule _mainModule;
        private readonly IHostService _hostService;

        public HostModule(MainModule mainModule, IHostService hostService)
        {
            _mainModule = mainModule;

            _hostService = hostService;
            _hostService.OpenLauncherRequested += OpenLauncher;
            _hostService.UpdateRequested += Update;
        }
        
        public void StartHost()
        {
            _hostService.Start();
        }

        private void Update()
        {
            // Queues one session refresh, then OpenLauncher queues a second, so an update
            // refreshes the session twice.
            InvokeOnDispatcher(_mainModule.RefreshSession);
            OpenLauncher();
        }

        private void OpenLauncher()
        {
            InvokeOnDispatcher(UiAction_OpenLauncher);
        }

        private void UiAction_OpenLauncher()
        {
            _mainModule.RefreshSession();

            var window = GetMainWindow();
            // GetMainWindow can return null here; in that case only the session refresh happens.
            if (window != null)
            {
                window.RefreshWindowState();
            }
        }
    }
}
