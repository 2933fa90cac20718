/*
 * Enumerates two settings categories; default(SettingsType) is General.
 */
namespace JalriRen.Types {
    internal enum SettingsType {
        General,

        Proxy
    }
}
