/*
 * Collects a snapshot of the machine and checks a minimum operating-system rule. GetDeviceModel
 * creates one DeviceModel and passes it through six loaders in turn, each filling its own fields.
 * Operating system, processor and memory data come from WMI queries through GetItemValue, .NET
 * data from the registry, display size from native calls and disk sizes from DriveInfo. The WMI,
 * registry and disk loaders absorb their own failures, so fields whose source is unavailable keep
 * defaults, hold an empty string or, for .NET, a formatted unknown text. WindowsSupport_v4_5_1
 * reuses the same version and service-pack helpers.
 */
using System;
using System.IO;
using System.Management;
using System.Text;
using Microsoft.Win32;
using JalriRen.Components.Extensions;
using JalriRen.Components.Native;
using JalriRen.Models.Single.Common;

namespace JalriRen.Services.Single.Common
{
    /// <summary>
    ///     Сервис для получения информации об устройстве.
    /// </summary>
    internal sealed class DeviceService : IDeviceService
    {
        /// <inheritdoc />
        public DeviceModel GetDeviceModel()
        {
            // Only the machine name is set inline; each loader below writes its own fields of this
            // same instance.
            DeviceModel model = new DeviceModel { MachineName = Environment.MachineName };

            LoadOperatingSystemInfo(model);
            LoadDotNetInfo(model);
            LoadDisplayInfo(model);
            LoadProcessorInfo(model);
            LoadDisksInfo(model);
            LoadMemoryInfo(model);

            return model;
        }

        /// <inheritdoc />
        public bool WindowsSupport_v4_5_1()
        {
            int servicePack = default;
            var versionOperatingSystem = GetOperatingSystemVersion();

            // Only major version 6 needs a service-pack check: below 6 is rejected and above 6 is
            // accepted outright. Within 6, minor 0 needs at least service pack 2 and minor 1 at
            // least service pack 1, while other minors pass. Example: version 6.1 with service
            // pack 0 returns false, and 6.2 returns true without any WMI query.
            switch (versionOperatingSystem.Major)
            {
                case 6:
                    // A failed or unparsable WMI read yields 0 here, which makes minors 0 and 1
                    // fail the check.
                    servicePack = GetOperatingSystemServicePack();

                    switch (versionOperatingSystem.Minor)
                    {
                        case 0:
                            if (servicePack < 2)
                                return false;
                            break;
                        case 1:
                            if (servicePack < 1)
                                return false;
                            break;
                    }
                    break;
                default:
                    if (versionOperatingSystem.Major < 6)
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        ///     Получить информацию об операционной системе.
        /// </summary>
        private void LoadOperatingSystemInfo(DeviceModel device)
        {
            var versionOperatingSystem = GetOperatingSystemVersion();
            device.OsVersion = versionOperatingSystem;

            device.OsArchitecture = Environment.Is64BitOperatingSystem ? ServiceConstants.X64 : ServiceConstants.X86;
            device.OsServicePack = GetOperatingSystemServicePack();

            string name = GetItemValue(ServiceConstants.Win32OperatingQuery, ServiceConstants.CaptionParameter);
            // An empty caption, whether from a failed query or a missing value, is stored as is
            // and the vendor trimming is skipped.
            if (name.IsNullOrEmpty())
            {
                device.OsName = name;
                return;
            }

            const string vendor = "Microsoft";
            // Everything up to and including the first ordinal match of the vendor word is
            // dropped, then TrimNewLine runs; a caption without the word is kept whole.
            int index = name.IndexOf(vendor, StringComparison.Ordinal);
            if (index != -1)
            {
                name = name.Substring(index + vendor.Length);
                name = name.TrimNewLine();
            }

            device.OsName = name;
        }

        /// <summary>
        ///     Получить информацию о платформе .NET.
        /// </summary>
        private void LoadDotNetInfo(DeviceModel device)
        {
            try
            {
                // Any exception from the registry walk, including a missing setup key, is caught
                // and replaced by the unknown-platform template filled with the full exception
                // message.
                device.DotNetVersions = GetDotNetVersions();
            }
            catch (Exception e)
            {
                device.DotNetVersions = ServiceConstants.UnknownDotNetPlatform.Format(ExceptionExtension.GetFullMessage(e));
            }
        }

        /// <summary>
        ///     Получить информацию о дисплее.
        /// </summary>
        private void LoadDisplayInfo(DeviceModel device)
        {
            device.DisplayWidth = NativeMethods.GetDeviceCapsWidth();
            device.DisplayHeight = NativeMethods.GetDeviceCapsHeight();
        }

        /// <summary>
        ///     Получить информацию о процессоре.
        /// </summary>
        private void LoadProcessorInfo(DeviceModel device)
        {
            device.ProcessorFullName = GetItemValue(ServiceConstants.Win32ProcessorQuery, ServiceConstants.NameParameter);
        }

        /// <summary>
        ///     Получить информацию об оперативной памяти.
        /// </summary>
        private void LoadMemoryInfo(DeviceModel device)
        {
            // WMI returns the value as text; an empty or non-numeric value leaves MemorySize at
            // its default. Example: 8589934592 bytes becomes 8192 megabytes.
            string itemValue = GetItemValue(ServiceConstants.Win32InstalledMemoryQuery, ServiceConstants.TotalPhysicalMemoryParameter);
            if (itemValue.IsNullOrEmpty())
                return;

            if (long.TryParse(itemValue, out var totalValue))
                device.MemorySize = ConvertBytesToMegabytes(totalValue);
        }

        /// <summary>
        ///     Получить информацию о дисках.
        /// </summary>
        private void LoadDisksInfo(DeviceModel device)
        {
            // Any exception, whether from enumerating drives or reading sizes, is swallowed and
            // leaves the disk fields unchanged; they also stay unset when no drive matches.
            try
            {
                string systemDriveStr = Path.GetPathRoot(Environment.SystemDirectory);
                DriveInfo[] driveInfos = DriveInfo.GetDrives();
                DriveInfo systemDrive = default;

                for (int i = 0; i < driveInfos.Length; i++)
                {
                    // The system drive is the one whose Name equals the root of the system
                    // directory under string Equals; the first match fills both sizes and ends the
                    // search.
                    if ((systemDrive = driveInfos[i]).Name.Equals(systemDriveStr))
                    {
                        device.SystemDiskTotalSize = ConvertBytesToGigabytes(systemDrive.TotalSize);
                        device.SystemDiskAvailableFreeSpace = ConvertBytesToGigabytes(systemDrive.AvailableFreeSpace);
                        return;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        ///     Получить версию операционной системы.
        /// </summary>
        private Version GetOperatingSystemVersion()
        {
            return Environment.OSVersion.Version;
        }

        /// <summary>
        ///     Получить версию сервис-пака операционной системы.
        /// </summary>
        private int GetOperatingSystemServicePack()
        {
            // Returns 0 both when WMI gives nothing and when the text is not an integer, so
            // callers can't tell an absent service pack from a failed read.
            string itemValue = GetItemValue(ServiceConstants.Win32OperatingQuery, ServiceConstants.ServicePackMajorVersion);
            if (itemValue.IsNullOrEmpty())
                return 0;

            if (int.TryParse(itemValue, out var version))
                return version;

            return 0;
        }

        /// <summary>
        ///     Получить версию платформы .NET.
        /// </summary>
        private string GetDotNetVersions()
        {
            // Builds one line per reported framework entry found under the setup key; AppendLine
            // ends each line with a newline.
            StringBuilder builder = new StringBuilder();

            using (RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(ServiceConstants.RegistryNetFrameworkSetup))
            {
                string[] subKeyNames = rootKey.GetSubKeyNames();

                foreach (var sub in subKeyNames)
                {
                    // Only subkeys whose names start with the framework prefix are read; all
                    // others are skipped.
                    if (sub.StartsWith(ServiceConstants.RegistryNetFramework))
                    {
                        using RegistryKey frameworkSubKey = rootKey.OpenSubKey(sub);
                        string version = (string)frameworkSubKey.GetValue(ServiceConstants.RegistryVersion, string.Empty);
                        string servicePack = frameworkSubKey.GetValue(ServiceConstants.RegistryServicePack, string.Empty).ToStringOrEmpty();
                        string install = frameworkSubKey.GetValue(ServiceConstants.RegistryInstall, string.Empty).ToStringOrEmpty();

                        // An entry without an install value is listed with its version alone, and
                        // one marked installed that carries a service pack gets the service-pack
                        // suffix. An installed entry without a service pack produces no line at
                        // this level.
                        if (install.IsNullOrEmpty())
                        {
                            builder.AppendLine(sub + ServiceConstants.DotNetSeparator + version);
                        }
                        else if (!servicePack.IsNullOrEmpty() && install == ServiceConstants.DotNetInstalledValue)
                        {
                            builder.AppendLine(sub + ServiceConstants.DotNetSeparator + version + ServiceConstants.DotNetServicePackPrefix + servicePack);
                        }

                        // A subkey with its own version is complete; only version-less subkeys are
                        // searched one level deeper for child keys that carry the version.
                        if (!version.IsNullOrEmpty())
                            continue;

                        string[] names = frameworkSubKey.GetSubKeyNames();
                        int count = 0;

                        // Guards the do-while below, which reads names[0] before its first test; a
                        // subkey with no children would otherwise throw IndexOutOfRangeException.
                        if (count == names.Length)
                            continue;

                        do
                        {
                            string name = names[count];

                            using RegistryKey versionSubKey = frameworkSubKey.OpenSubKey(name);

                            version = (string)versionSubKey.GetValue(ServiceConstants.RegistryVersion, string.Empty);
                            if (!version.IsNullOrEmpty())
                                servicePack = versionSubKey.GetValue(ServiceConstants.RegistryServicePack, string.Empty).ToStringOrEmpty();
                            install = versionSubKey.GetValue(ServiceConstants.RegistryInstall, string.Empty).ToStringOrEmpty();

                            // Without an install value, the line is built from the parent subkey
                            // name and version. Otherwise it starts with the separator and names
                            // the child, adding the service-pack suffix when one is set.
                            if (install.IsNullOrEmpty())
                            {
                                builder.AppendLine(sub + ServiceConstants.DotNetSeparator + version);
                                continue;
                            }
                            if (!servicePack.IsNullOrEmpty() && install == ServiceConstants.DotNetInstalledValue)
                            {
                                builder.AppendLine(ServiceConstants.DotNetSeparator + name + ServiceConstants.DotNetSeparator + version + ServiceConstants.DotNetServicePackPrefix + servicePack);
                                continue;
                            }
                            // An installed child without a service pack still gets a line, unlike
                            // the parent level.
                            if (install == ServiceConstants.DotNetInstalledValue)
                            {
                                builder.AppendLine(ServiceConstants.DotNetSeparator + name + ServiceConstants.DotNetSeparator + version);
                            }
                        } while (++count < names.Length);
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        ///     Получить единичную информацию из WMI запроса.
        /// </summary>
        /// <param name="query"> Строка запроса </param>
        /// <param name="parameter"> Возвращаемый параметр запроса </param>
        private string GetItemValue(string query, string parameter)
        {
            // Returns the first non-empty value of the parameter among the query results. It
            // returns an empty string when the query fails, yields no items or no item has the
            // value.
            string result = string.Empty;

            try
            {
                using(ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                using(ManagementObjectCollection collection = searcher.Get())
                using(ManagementObjectCollection.ManagementObjectEnumerator moc = collection.GetEnumerator())
                {
                    while (moc.MoveNext())
                    {
                        ManagementBaseObject mo = moc.Current;
                        // A failure reading one item is ignored, so a later result can still
                        // supply the value.
                        try
                        {
                            result = mo[parameter].ToStringOrEmpty();
                        }
                        catch
                        {
                            // ignored
                        }

                        if (!result.IsNullOrEmpty())
                            break;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Converts through the already rounded megabyte value, so rounding is applied twice.
        /// Example: 5368709120 bytes gives 5120 megabytes and then 5 gigabytes.
        /// </summary>
        private double ConvertBytesToGigabytes(long bytes)
        {
            return (ConvertBytesToMegabytes(bytes) / 1024.0).Round(2);
        }

        /// <summary>
        ///     Конвертировать байты в мегабайты.
        /// </summary>
        private double ConvertBytesToMegabytes(long bytes)
        {
            // Divides by 1024 twice, so 1048576 bytes is 1 megabyte, then applies the Round
            // extension with 2.
            return ((bytes / 1024.0 / 1024.0)).Round(2);
        }
    }
}
