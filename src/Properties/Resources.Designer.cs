namespace JalriRen.Properties {
    using System.Drawing;
    using System.IO;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JalriRen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string About_TextBlock_Version => ResourceManager.GetString("About_TextBlock_Version", resourceCulture);
        
        internal static string Alert_App_TextBlock_UnhandledException => ResourceManager.GetString("Alert_App_TextBlock_UnhandledException", resourceCulture);
        
        internal static string Alert_Apps_IsRunningOnRepair => ResourceManager.GetString("Alert_Apps_IsRunningOnRepair", resourceCulture);
        
        internal static string Alert_Apps_IsRunningOnResetAllSettings => ResourceManager.GetString("Alert_Apps_IsRunningOnResetAllSettings", resourceCulture);
        
        internal static string Alert_Apps_IsRunningOnUninstall => ResourceManager.GetString("Alert_Apps_IsRunningOnUninstall", resourceCulture);
        
        internal static string Alert_Apps_IsRunningOnUpdate => ResourceManager.GetString("Alert_Apps_IsRunningOnUpdate", resourceCulture);
        
        internal static string Alert_Common_TextBlock_Header => ResourceManager.GetString("Alert_Common_TextBlock_Header", resourceCulture);
        
        internal static string All_Button_NO => ResourceManager.GetString("All_Button_NO", resourceCulture);
        
        internal static string All_Button_OK => ResourceManager.GetString("All_Button_OK", resourceCulture);
        
        internal static string All_Button_YES => ResourceManager.GetString("All_Button_YES", resourceCulture);
        
        internal static string All_TextBlock_AppName => ResourceManager.GetString("All_TextBlock_AppName", resourceCulture);
        
        internal static string All_TextBlock_Location_RU => ResourceManager.GetString("All_TextBlock_Location_RU", resourceCulture);
        
        internal static string All_TextBlock_MB => ResourceManager.GetString("All_TextBlock_MB", resourceCulture);
        
        internal static string Apps_Button_Install => ResourceManager.GetString("Apps_Button_Install", resourceCulture);
        
        internal static string Apps_Button_Start => ResourceManager.GetString("Apps_Button_Start", resourceCulture);
        
        internal static string Apps_Button_Update => ResourceManager.GetString("Apps_Button_Update", resourceCulture);
        
        internal static string Apps_StartError_TextBlock_LincenseIsExpired => ResourceManager.GetString("Apps_StartError_TextBlock_LincenseIsExpired", resourceCulture);
        
        internal static string Apps_StartError_TextBlock_TrialIsExpired => ResourceManager.GetString("Apps_StartError_TextBlock_TrialIsExpired", resourceCulture);
        
        internal static string Apps_Status_TextBlock_Instaling => ResourceManager.GetString("Apps_Status_TextBlock_Instaling", resourceCulture);
        
        internal static string Apps_Status_TextBlock_Launching => ResourceManager.GetString("Apps_Status_TextBlock_Launching", resourceCulture);
        
        internal static string Apps_Status_TextBlock_Unistalling => ResourceManager.GetString("Apps_Status_TextBlock_Unistalling", resourceCulture);
        
        internal static string Apps_Status_TextBlock_Updating => ResourceManager.GetString("Apps_Status_TextBlock_Updating", resourceCulture);
        
        internal static string Apps_TextBlock_CurrentVersion => ResourceManager.GetString("Apps_TextBlock_CurrentVersion", resourceCulture);
        
        internal static string Apps_TextBlock_LincenseExpired => ResourceManager.GetString("Apps_TextBlock_LincenseExpired", resourceCulture);
        
        internal static string Apps_TextBlock_LincenseExpires => ResourceManager.GetString("Apps_TextBlock_LincenseExpires", resourceCulture);
        
        internal static string Apps_TextBlock_NewVersion => ResourceManager.GetString("Apps_TextBlock_NewVersion", resourceCulture);
        
        internal static string Apps_TextBlock_TrialExpired => ResourceManager.GetString("Apps_TextBlock_TrialExpired", resourceCulture);
        
        internal static string Apps_TextBlock_TrialExpires => ResourceManager.GetString("Apps_TextBlock_TrialExpires", resourceCulture);
        
        internal static string Confirm_Apps_TextFormat_ResetAllSettings => ResourceManager.GetString("Confirm_Apps_TextFormat_ResetAllSettings", resourceCulture);
        
        internal static string Confirm_Apps_TextFormat_Uninstall => ResourceManager.GetString("Confirm_Apps_TextFormat_Uninstall", resourceCulture);
        
        internal static string Confirm_Common_TextBlock_Header => ResourceManager.GetString("Confirm_Common_TextBlock_Header", resourceCulture);
        
        internal static string DesktopAlert_Apps_ContentFormat_NewUpdateAvailable => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_NewUpdateAvailable", resourceCulture);
        
        internal static string DesktopAlert_Apps_ContentFormat_ResetAllSettings => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_ResetAllSettings", resourceCulture);
        
        internal static string DesktopAlert_Apps_ContentFormat_Updated => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_Updated", resourceCulture);
        
        internal static string DesktopAlert_Apps_HeaderFormat_NewUpdateAvailable => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_NewUpdateAvailable", resourceCulture);
        
        internal static string DesktopAlert_Apps_HeaderFormat_ResetAllSettings => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_ResetAllSettings", resourceCulture);
        
        internal static string DesktopAlert_Apps_HeaderFormat_Updated => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_Updated", resourceCulture);
        
        internal static string DownloadProgress_TextBlock_DownloadUpdate => ResourceManager.GetString("DownloadProgress_TextBlock_DownloadUpdate", resourceCulture);
        
        internal static string FormatGetFormattedTextBlockWithFirstUrlFunc => ResourceManager.GetString("FormatGetFormattedTextBlockWithFirstUrlFunc", resourceCulture);
        
        internal static string la_ga4_events_map => ResourceManager.GetString("la_ga4_events_map", resourceCulture);
        
        internal static string LogIn_Error_TextBlock_NotValidEmail => ResourceManager.GetString("LogIn_Error_TextBlock_NotValidEmail", resourceCulture);
        
        internal static string MainWindow_MessageBox_Text_CommonGetMethod_EmptySettingsFolder => ResourceManager.GetString("MainWindow_MessageBox_Text_CommonGetMethod_EmptySettingsFolder", resourceCulture);
        
        internal static string MainWindow_MessageBox_Text_SaveAndFillAppsSetting_EmptyModels => ResourceManager.GetString("MainWindow_MessageBox_Text_SaveAndFillAppsSetting_EmptyModels", resourceCulture);
        
        internal static string MainWindow_MessageBox_Text_SignIn_EmptyEmail => ResourceManager.GetString("MainWindow_MessageBox_Text_SignIn_EmptyEmail", resourceCulture);
        
        internal static string MainWindow_MessageBox_Text_SignIn_EmptyPassword => ResourceManager.GetString("MainWindow_MessageBox_Text_SignIn_EmptyPassword", resourceCulture);
        
        internal static string Progress_TextBlock_SyncServer => ResourceManager.GetString("Progress_TextBlock_SyncServer", resourceCulture);
        
        internal static string Settings_Proxy_Error_TextBlock_HostNameUnknownType => ResourceManager.GetString("Settings_Proxy_Error_TextBlock_HostNameUnknownType", resourceCulture);
        
        internal static string Settings_Proxy_XamlContent_Info => ResourceManager.GetString("Settings_Proxy_XamlContent_Info", resourceCulture);
        
        internal static string Tray_BalloonTip_HideInfo_Text => ResourceManager.GetString("Tray_BalloonTip_HideInfo_Text", resourceCulture);
        
        internal static string Tray_BalloonTip_HideInfo_Title => ResourceManager.GetString("Tray_BalloonTip_HideInfo_Title", resourceCulture);
        
        internal static string Tray_MenuItem_OpenLauncher => ResourceManager.GetString("Tray_MenuItem_OpenLauncher", resourceCulture);
        
        internal static string Tray_MenuItem_QuitLauncher => ResourceManager.GetString("Tray_MenuItem_QuitLauncher", resourceCulture);
        
        internal static string Tray_MenuItem_StartNorritroChecker => ResourceManager.GetString("Tray_MenuItem_StartNorritroChecker", resourceCulture);
        
        internal static string Tray_MenuItem_StartNorritroSpider => ResourceManager.GetString("Tray_MenuItem_StartNorritroSpider", resourceCulture);
        
        internal static string URL_About_OfficialWebsite => ResourceManager.GetString("URL_About_OfficialWebsite", resourceCulture);
        
        internal static string URL_Apps_ErrorPanel_ContactUs => ResourceManager.GetString("URL_Apps_ErrorPanel_ContactUs", resourceCulture);
        
        internal static string URL_Changelog => ResourceManager.GetString("URL_Changelog", resourceCulture);
        
        internal static string URL_Feedback => ResourceManager.GetString("URL_Feedback", resourceCulture);
        
        internal static string URL_HelpCenter => ResourceManager.GetString("URL_HelpCenter", resourceCulture);
        
        internal static string URL_LastNews => ResourceManager.GetString("URL_LastNews", resourceCulture);
        
        internal static string URL_LogIn_CreateAccount => ResourceManager.GetString("URL_LogIn_CreateAccount", resourceCulture);
        
        internal static string URL_LogIn_FogotPassword => ResourceManager.GetString("URL_LogIn_FogotPassword", resourceCulture);
        
        internal static string URL_LogoBackgroundNCH => ResourceManager.GetString("URL_LogoBackgroundNCH", resourceCulture);
        
        internal static string URL_LogoBackgroundNSP => ResourceManager.GetString("URL_LogoBackgroundNSP", resourceCulture);
        
        internal static string URL_LogoNCH => ResourceManager.GetString("URL_LogoNCH", resourceCulture);
        
        internal static string URL_LogoNSP => ResourceManager.GetString("URL_LogoNSP", resourceCulture);
        
        internal static string URL_Main_Account_Dashboard => ResourceManager.GetString("URL_Main_Account_Dashboard", resourceCulture);
        
        internal static string URL_Main_Account_Licenses => ResourceManager.GetString("URL_Main_Account_Licenses", resourceCulture);
        
        internal static string URL_Main_Account_ProfileUrl => ResourceManager.GetString("URL_Main_Account_ProfileUrl", resourceCulture);
        
        internal static string URL_Main_Account_Subscriptions => ResourceManager.GetString("URL_Main_Account_Subscriptions", resourceCulture);
        
        internal static string URL_OfficialWebsite => ResourceManager.GetString("URL_OfficialWebsite", resourceCulture);
        
        internal static string URL_OfficialWebsite_NorritroChecker => ResourceManager.GetString("URL_OfficialWebsite_NorritroChecker", resourceCulture);
        
        internal static string URL_OfficialWebsite_NorritroSpider => ResourceManager.GetString("URL_OfficialWebsite_NorritroSpider", resourceCulture);
        
        internal static string URL_SystemError_ErrorPanel_ContactUs => ResourceManager.GetString("URL_SystemError_ErrorPanel_ContactUs", resourceCulture);
        
        internal static string URL_TutorialsWiki_NorritroChecker => ResourceManager.GetString("URL_TutorialsWiki_NorritroChecker", resourceCulture);
        
        internal static string URL_TutorialsWiki_NorritroSpider => ResourceManager.GetString("URL_TutorialsWiki_NorritroSpider", resourceCulture);
        
        internal static string WindowTextMarkerFormatted => ResourceManager.GetString("WindowTextMarkerFormatted", resourceCulture);
        
        /// <summary>
        ///   Art is stored as bytes (no serialized Drawing types in the resources).
        /// </summary>
        private static MemoryStream GetStream(string name) => new MemoryStream((byte[])ResourceManager.GetObject(name, resourceCulture));
        
        internal static Icon launcher_icon => new Icon(GetStream("launcher_icon"));
        
        internal static Bitmap jalriren_icon_16px => new Bitmap(GetStream("jalriren_icon_16px"));
        
        internal static Bitmap norritro_spider_icon_16px => new Bitmap(GetStream("norritro_spider_icon_16px"));
        
        internal static Bitmap norritro_checker_icon_16px => new Bitmap(GetStream("norritro_checker_icon_16px"));
        
        internal static Bitmap Close_12x_16x => new Bitmap(GetStream("Close_12x_16x"));
    }
}
