namespace JalriRen.Services.Single.Common
{
    /// <summary>
    ///     Строковые константы сервисов путей и устройства.
    /// </summary>
    internal static class ServiceConstants
    {
        public const string FolderParameter = "folder";
        public const string FileNameParameter = "fileName";
        public const string ProductNameParameter = "productName";
        public const string FolderPathParameter = "folderPath";
        /// <summary>
        ///     LocalApplicationData is "...\AppData\Local", so this leads to "...\AppData\LocalLow".
        /// </summary>
        public const string LocalLowFolderName = @"..\LocalLow";

        public const string X64 = "x64";
        public const string X86 = "x86";

        public const string Win32OperatingQuery = "SELECT * FROM Win32_OperatingSystem";
        public const string CaptionParameter = "Caption";
        public const string ServicePackMajorVersion = "ServicePackMajorVersion";
        public const string Win32ProcessorQuery = "SELECT * FROM Win32_Processor";
        public const string NameParameter = "Name";
        public const string Win32InstalledMemoryQuery = "SELECT * FROM Win32_ComputerSystem";
        public const string TotalPhysicalMemoryParameter = "TotalPhysicalMemory";
        public const string UnknownDotNetPlatform = "Unknown .NET platform: {0}";

        public const string RegistryNetFrameworkSetup = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";
        public const string RegistryNetFramework = "v";
        public const string RegistryVersion = "Version";
        public const string RegistryServicePack = "SP";
        public const string RegistryInstall = "Install";
        public const string DotNetInstalledValue = "1";
        public const string DotNetSeparator = " ";
        public const string DotNetServicePackPrefix = " SP";
    }
}
