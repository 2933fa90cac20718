/*
 * Builds two machine identifiers from WMI hardware queries. Initialize reads board, processor,
 * BIOS, OS and storage values, joins them into a raw string with fallbacks when those queries come
 * back empty, and passes it through HashHelper.GetHWIDHash. HWID then goes through GenerateHWID,
 * which keeps the first value saved in Setting.App.Auth, while StampHWID is recomputed on each
 * call from storage, BIOS version, board and processor. Each hardware reader swallows its
 * exceptions and yields an empty string or zero, so a failing query only drops its part from the
 * result and does not stop initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using JalriRen.Components.Helpers;
using JalriRen.Services.Interfaces.Windows;

namespace JalriRen.Services.Single.Security
{
    /// <summary>
    /// A service that manages the generation and retrieval of fingerprint information.
    /// </summary>
    internal sealed class FingerPrintService : IFingerPrintService
    {
        /// <summary>
        /// Gets the HWID of the device.
        /// </summary>
        public string HWID { get; private set; }
        /// <summary>
        /// Gets the stamp HWID of the device.
        /// </summary>
        public string StampHWID { get; private set; }

        /// <summary>
        /// Initializes the FingerPrintService.
        /// </summary>
        public void Initialize()
        {
            // The storage serial is read up front because it feeds both the fallback below and
            // StampHWID.
            string baseBoardProductId = GetBaseBoardProductId();
            string processorId = GetProcessorId();
            string biosSmBiosBiosVersion = GetBiosSmBiosBiosVersion();
            string biosMake = GetBiosMake();
            string osVersion = GetOsVersion();
            string storageSerial = GetStorageSerial();

            // This is empty only if all five queries returned no usable values, since each reader
            // returns an empty string on failure.
            string hwid = string.Concat(biosSmBiosBiosVersion, biosMake, osVersion, baseBoardProductId, processorId);

            if (string.IsNullOrEmpty(hwid))
            {
                // Any failure in the memory read gives 0, which is still appended as the text "0".
                long memoryStickSerial = GetMomoryStickSerial();
                hwid = string.Concat(storageSerial, memoryStickSerial.ToString());
            }

            if (string.IsNullOrEmpty(hwid))
            {
                hwid = jRIPuisOljOx.a();
            }

            HWID = GenerateHWID(HashHelper.GetHWIDHash(hwid));
            // Unlike HWID this value is not persisted, and the literal separators keep the parts
            // apart; with empty storage and BIOS values the input still starts
            // "StampHWIDStampHWID".
            StampHWID = HashHelper.GetHWIDHash(string.Concat(storageSerial, "StampHWID", biosSmBiosBiosVersion, "StampHWID", baseBoardProductId, "StampHWID", processorId));
        }

        /// <summary>
        /// Returns the stored HWID when one exists and ignores the newly computed hash; only when
        /// the stored value is empty is the hash saved and read back, so later hardware changes do
        /// not alter HWID.
        /// </summary>
        private string GenerateHWID(string hwid)
        {
            string maskHwid = Setting.App.Auth.GetHWID();

            if (string.IsNullOrEmpty(maskHwid))
            {
                Setting.App.Auth.SetHWID(hwid);
                Setting.App.SaveAuth();

                maskHwid = Setting.App.Auth.GetHWID();
            }

            return maskHwid;
        }

        #region Hardware Info

        private string GetBaseBoardProductId()
        {
            return GetHardwareInfoProductId("Win32_BaseBoard", new string[] { "SerialNumber", "Model", "Product", "Name" });
        }

        private string GetProcessorId()
        {
            return GetHardwareInfoProductId("Win32_Processor", new string[] { "ProcessorId", "Version", "Family", "Revision", "UniqueId", "Status" });
        }

        private string GetBiosSmBiosBiosVersion()
        {
            return GetHardwareInfoProductId("Win32_BIOS", new string[] { "SMBIOSBIOSVersion", "BIOSVersion", "Version", "Caption" });
        }

        private string GetBiosMake()
        {
            return GetHardwareInfoProductId("Win32_BIOS", new string[] { "Manufacturer" }, "Unknown");
        }

        private string GetOsVersion()
        {
            return GetHardwareInfoProductId("Win32_OperatingSystem", new string[] { "Version" });
        }

        private long GetMomoryStickSerial()
        {
            try
            {
                // The chained result is divided by 1024 twice; any exception in the chain is
                // swallowed and 0 is returned.
                return TotalMemoryReader.a(WmiValueConverter.a(WmiObjectReader.a(WmiQueryFactory.a()))) / 1024L / 1024L;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        private string GetStorageSerial()
        {
            try
            {
                return SystemIdentityConverter.a(SystemIdentityReader.a(SystemIdentityProvider.a()));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a WQL query such as "SELECT Manufacturer FROM Win32_BIOS", appends " WHERE " and
        /// the condition when one is given, and collects every non-blank, trimmed value of every
        /// listed column from every returned object.
        /// </summary>
        private string GetHardwareInfoProductId(string hardwareCategory, string[] queryColumns, string condition = null)
        {
            if (string.IsNullOrWhiteSpace(hardwareCategory))
                throw new ArgumentNullException("hardwareCategory");
            if (queryColumns == null || queryColumns.Length == 0)
                throw new ArgumentException("queryColumns");

            string format = "SELECT {0} FROM {1}";

            string query = string.Format(format, string.Join(", ", queryColumns), hardwareCategory);

            if (!string.IsNullOrWhiteSpace(condition))
            {
                query = string.Concat(query, " WHERE ", condition);
            }

            List<string> output = new List<string>();

            try
            {
                using (var result = new ManagementObjectSearcher(query).Get().GetEnumerator())
                {
                    string[] columnNames = queryColumns;
                    int columnNamesMinIndex = 0;

                    while (result.MoveNext())
                    {
                        ManagementBaseObject managementObject = result.Current;

                        for (int i = columnNamesMinIndex; i < columnNames.Length; i++)
                        {
                            string columnName = columnNames[i];

                            try
                            {
                                var value = managementObject[columnName];

                                string firstColumValue = value == null ? null : Convert.ToString(value);

                                // Null or blank values are skipped so missing properties add
                                // nothing; a column that throws is skipped by the inner catch and
                                // the loop moves on.
                                if (string.IsNullOrWhiteSpace(firstColumValue))
                                    continue;

                                output.Add(firstColumValue.Trim());
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            catch (Exception) { }

            // A failed or empty query leaves the list empty and yields an empty string; values
            // gathered before an outer exception are kept.
            if (!output.Any())
            {
                return string.Empty;
            }

            // Sorting makes the result independent of the order in which WMI returns objects and
            // columns; values "B" and "A" give "A, B".
            return string.Join(", ", output.OrderBy(x => x));
        }

        #endregion
    }
}
