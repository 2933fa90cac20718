/*
 * Declares a startable host that raises parameterless update and launcher-open events.
 */
using System;

namespace JalriRen.Services.Single.Communication {
    internal interface IHostService {
        event Action UpdateRequested;
        event Action OpenLauncherRequested;

        void Start();
    }
}
