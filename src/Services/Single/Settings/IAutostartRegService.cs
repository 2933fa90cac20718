/*
 * Declares a single operation that applies launch settings for autostart.
 */
namespace JalriRen.Services.Single.Settings {
    internal interface IAutostartRegService {
        void ApplyLaunchSettings();
    }
}
