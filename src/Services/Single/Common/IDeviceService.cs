/*
 * Declares device information as a DeviceModel snapshot plus one Windows support check.
 */
using JalriRen.Models.Single.Common;

namespace JalriRen.Services.Single.Common {
    internal interface IDeviceService {
        DeviceModel GetDeviceModel();

        bool WindowsSupport_v4_5_1();
    }
}
