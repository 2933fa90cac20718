/*
 * Declares HTTP helpers: a JSON POST, string and file GETs driven by RequestInfo, an
 * internet-state check, and parameter string building. File GETs report progress through a
 * two-long callback.
 */
using JalriRen.Models.Web;
using System;
using System.Collections.Generic;

namespace JalriRen.Services.Web {
    internal interface IWebService {
        StringResult POST_Json(RequestInfo requestInfo, string json);

        InternetResult GET_InternetState();
        StringResult GET_String(RequestInfo requestInfo);
        DownloadingResult GET_DownloadingFile(RequestInfo requestInfo, Action<long, long> downloadAction, string filePath);

        string GetParametersString(Dictionary<string, string> parameters);
    }
}
