/*
 * Enumerates failure kinds with None first, so default(ErrorType) is None. General network and
 * server faults come next, then the LogIn_ and App_ groups and LicenseError.
 */
namespace JalriRen.Types {
    internal enum ErrorType {
        None,

        HwidLimit,
        InternetConnectionFailure,
        InternalServerError,
        ServerUnavailable,
        ProxyUnavailable,
        ProxyAuthenticationRequired,
        DownloadError,
        EngineeringWorks,
        Unknown,

        LogIn_EmptyEmaiOrPassword,
        LogIn_InvalidCredentials,
        LogIn_AuthorizeError,

        App_InstallError,
        App_StartError,
        App_RemoveError,
        App_RemoveAllSettingsError,

        LicenseError
    }
}
