/*
 * Declares analytics logging by module and command with an optional parameter, plus Push.
 */
namespace JalriRen._modules.AppAnalytics {
    internal interface IAppAnalyticsService {
        void Log(string module, string command, object parameter = null);
        void Push();
    }
}
