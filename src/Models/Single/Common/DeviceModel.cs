using System;
using System.Globalization;
using JalriRen.Components.Helpers;

namespace JalriRen.Models.Single.Common
{
    /// <summary>
    ///     Модель информации об устройстве.
    /// </summary>
    internal sealed class DeviceModel
    {
        public string MachineName { get; set; }

        public Version OsVersion { get; set; }

        public string OsArchitecture { get; set; }

        public int OsServicePack { get; set; }

        public string OsName { get; set; }

        public string DotNetVersions { get; set; }

        public int DisplayWidth { get; set; }

        public int DisplayHeight { get; set; }

        public string ProcessorFullName { get; set; }

        /// <summary>
        ///     Объём оперативной памяти, МБ.
        /// </summary>
        public double MemorySize { get; set; }

        /// <summary>
        ///     Объём системного диска, ГБ.
        /// </summary>
        public double SystemDiskTotalSize { get; set; }

        public double SystemDiskAvailableFreeSpace { get; set; }

        /// <summary>
        ///     Windows with the major and minor version, e.g. "Windows 10.0"; "Windows" when the
        ///     version is unknown.
        /// </summary>
        public string Os => OsVersion == null ? "Windows" : "Windows " + OsVersion.ToString(2);

        /// <summary>
        ///     Hash of the values that stay the same on one machine (free disk space is left out),
        ///     so the server can tell machines apart without their names.
        /// </summary>
        public string GetDeviceHash()
        {
            return HashHelper.GetHWIDHash(string.Join("|",
                MachineName, Os, OsVersion, OsArchitecture, OsName, ProcessorFullName,
                MemorySize.ToString(CultureInfo.InvariantCulture),
                SystemDiskTotalSize.ToString(CultureInfo.InvariantCulture),
                DisplayWidth, DisplayHeight));
        }
    }
}
