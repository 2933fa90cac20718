/*
 * Declares server calls behind an Initialize step and Initialized flag. They cover authentication
 * and authorisation, product and version queries, analytics, device data and error reporting, and
 * account and licence lookups. Callers can check Initialized before issuing any request.
 */
using JalriRen.Models.Single.Common;
using JalriRen.Models.Single.Communication;
using System;

namespace JalriRen.Services.Single.Communication {
    internal interface IServerService {
        bool Initialized { get; }

        void Initialize();

        ResultModel Authenticate(string email, string password);
        ResultModel Authorise();
        AppsResultModel Products();

        AnalyticsResultModel LauncherAnalytics(string deviceHash);
        ResultModel DeviceDataModel(DeviceModel deviceModel);
        ResultModel LauncherError(string message);
        ResultModel Error(string error, Guid productGuid);

        LastVersionResultModel LauncherLastVersion();
        LastVersionResultModel LastVersion(Guid productGuid);

        AccountResultModel Account();

        LicenseModel License();
    }
}
