using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace JalriRen.Services.Interfaces.Windows
{
    /// <summary>
    /// Fallback hardware text when no WMI query gave anything: the computer's name.
    /// </summary>
    internal static class jRIPuisOljOx
    {
        public static string a() => Environment.MachineName;
    }

    /// <summary>
    /// Query of the installed memory modules.
    /// </summary>
    internal static class WmiQueryFactory
    {
        public static ManagementObjectSearcher a() => new ManagementObjectSearcher("SELECT Capacity FROM Win32_PhysicalMemory");
    }

    internal static class WmiObjectReader
    {
        public static ManagementObjectCollection a(ManagementObjectSearcher searcher)
        {
            using (searcher)
                return searcher.Get();
        }
    }

    /// <summary>
    /// Capacity of each module in bytes; modules without a capacity are skipped.
    /// </summary>
    internal static class WmiValueConverter
    {
        public static List<long> a(ManagementObjectCollection modules)
        {
            using (modules)
                return modules.Cast<ManagementBaseObject>()
                    .Select(m => m["Capacity"])
                    .Where(c => c != null)
                    .Select(Convert.ToInt64)
                    .ToList();
        }
    }

    internal static class TotalMemoryReader
    {
        public static long a(List<long> capacities) => capacities.Sum();
    }

    /// <summary>
    /// Query of the serial numbers of the physical disks.
    /// </summary>
    internal static class SystemIdentityProvider
    {
        public static ManagementObjectSearcher a() => new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia");
    }

    internal static class SystemIdentityReader
    {
        public static ManagementObjectCollection a(ManagementObjectSearcher searcher) => WmiObjectReader.a(searcher);
    }

    /// <summary>
    /// The first non-blank serial number, trimmed; empty when no disk has one.
    /// </summary>
    internal static class SystemIdentityConverter
    {
        public static string a(ManagementObjectCollection disks)
        {
            using (disks)
                return disks.Cast<ManagementBaseObject>()
                    .Select(d => Convert.ToString(d["SerialNumber"])?.Trim())
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? string.Empty;
        }
    }
}
