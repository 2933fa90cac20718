namespace JalriRen.Properties {
    using System.Drawing;
    using System.IO;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About_TextBlock_Version => ResourceManager.GetString("About_TextBlock_Version", resourceCulture);
        
        public static string Alert_App_TextBlock_UnhandledException => ResourceManager.GetString("Alert_App_TextBlock_UnhandledException", resourceCulture);
        
        public static string Alert_Apps_IsRunningOnRepair => ResourceManager.GetString("Alert_Apps_IsRunningOnRepair", resourceCulture);
        
        public static string Alert_Apps_IsRunningOnResetAllSettings => ResourceManager.GetString("Alert_Apps_IsRunningOnResetAllSettings", resourceCulture);
        
        public static string Alert_Apps_IsRunningOnUninstall => ResourceManager.GetString("Alert_Apps_IsRunningOnUninstall", resourceCulture);
        
        public static string Alert_Apps_IsRunningOnUpdate => ResourceManager.GetString("Alert_Apps_IsRunningOnUpdate", resourceCulture);
        
        public static string Alert_Common_TextBlock_Header => ResourceManager.GetString("Alert_Common_TextBlock_Header", resourceCulture);
        
        public static string All_Button_NO => ResourceManager.GetString("All_Button_NO", resourceCulture);
        
        public static string All_Button_OK => ResourceManager.GetString("All_Button_OK", resourceCulture);
        
        public static string All_Button_YES => ResourceManager.GetString("All_Button_YES", resourceCulture);
        
        public static string All_TextBlock_AppName => ResourceManager.GetString("All_TextBlock_AppName", resourceCulture);
        
        public static string All_TextBlock_Location_RU => ResourceManager.GetString("All_TextBlock_Location_RU", resourceCulture);
        
        public static string All_TextBlock_MB => ResourceManager.GetString("All_TextBlock_MB", resourceCulture);
        
        public static string Apps_Button_Install => ResourceManager.GetString("Apps_Button_Install", resourceCulture);
        
        public static string Apps_Button_Start => ResourceManager.GetString("Apps_Button_Start", resourceCulture);
        
        public static string Apps_Button_Update => ResourceManager.GetString("Apps_Button_Update", resourceCulture);
        
        public static string Apps_StartError_TextBlock_LincenseIsExpired => ResourceManager.GetString("Apps_StartError_TextBlock_LincenseIsExpired", resourceCulture);
        
        public static string Apps_StartError_TextBlock_TrialIsExpired => ResourceManager.GetString("Apps_StartError_TextBlock_TrialIsExpired", resourceCulture);
        
        public static string Apps_Status_TextBlock_Instaling => ResourceManager.GetString("Apps_Status_TextBlock_Instaling", resourceCulture);
        
        public static string Apps_Status_TextBlock_Launching => ResourceManager.GetString("Apps_Status_TextBlock_Launching", resourceCulture);
        
        public static string Apps_Status_TextBlock_Unistalling => ResourceManager.GetString("Apps_Status_TextBlock_Unistalling", resourceCulture);
        
        public static string Apps_Status_TextBlock_Updating => ResourceManager.GetString("Apps_Status_TextBlock_Updating", resourceCulture);
        
        public static string Apps_TextBlock_CurrentVersion => ResourceManager.GetString("Apps_TextBlock_CurrentVersion", resourceCulture);
        
        public static string Apps_TextBlock_LincenseExpired => ResourceManager.GetString("Apps_TextBlock_LincenseExpired", resourceCulture);
        
        public static string Apps_TextBlock_LincenseExpires => ResourceManager.GetString("Apps_TextBlock_LincenseExpires", resourceCulture);
        
        public static string Apps_TextBlock_NewVersion => ResourceManager.GetString("Apps_TextBlock_NewVersion", resourceCulture);
        
        public static string Apps_TextBlock_TrialExpired => ResourceManager.GetString("Apps_TextBlock_TrialExpired", resourceCulture);
        
        public static string Apps_TextBlock_TrialExpires => ResourceManager.GetString("Apps_TextBlock_TrialExpires", resourceCulture);
        
        public static string Confirm_Apps_TextFormat_ResetAllSettings => ResourceManager.GetString("Confirm_Apps_TextFormat_ResetAllSettings", resourceCulture);
        
        public static string Confirm_Apps_TextFormat_Uninstall => ResourceManager.GetString("Confirm_Apps_TextFormat_Uninstall", resourceCulture);
        
        public static string Confirm_Common_TextBlock_Header => ResourceManager.GetString("Confirm_Common_TextBlock_Header", resourceCulture);
        
        public static string DesktopAlert_Apps_ContentFormat_NewUpdateAvailable => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_NewUpdateAvailable", resourceCulture);
        
        public static string DesktopAlert_Apps_ContentFormat_ResetAllSettings => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_ResetAllSettings", resourceCulture);
        
        public static string DesktopAlert_Apps_ContentFormat_Updated => ResourceManager.GetString("DesktopAlert_Apps_ContentFormat_Updated", resourceCulture);
        
        public static string DesktopAlert_Apps_HeaderFormat_NewUpdateAvailable => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_NewUpdateAvailable", resourceCulture);
        
        public static string DesktopAlert_Apps_HeaderFormat_ResetAllSettings => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_ResetAllSettings", resourceCulture);
        
        public static string DesktopAlert_Apps_HeaderFormat_Updated => ResourceManager.GetString("DesktopAlert_Apps_HeaderFormat_Updated", resourceCulture);
        
        public static string DownloadProgress_TextBlock_DownloadUpdate => ResourceManager.GetString("DownloadProgress_TextBlock_DownloadUpdate", resourceCulture);
        
        public static string FormatGetFormattedTextBlockWithFirstUrlFunc => ResourceManager.GetString("FormatGetFormattedTextBlockWithFirstUrlFunc", resourceCulture);
        
        public static string la_ga4_events_map => ResourceManager.GetString("la_ga4_events_map", resourceCulture);
        
        public static string LogIn_Error_TextBlock_NotValidEmail => ResourceManager.GetString("LogIn_Error_TextBlock_NotValidEmail", resourceCulture);
        
        public static string MainWindow_MessageBox_Text_CommonGetMethod_EmptySettingsFolder => ResourceManager.GetString("MainWindow_MessageBox_Text_CommonGetMethod_EmptySettingsFolder", resourceCulture);
        
        public static string MainWindow_MessageBox_Text_SaveAndFillAppsSetting_EmptyModels => ResourceManager.GetString("MainWindow_MessageBox_Text_SaveAndFillAppsSetting_EmptyModels", resourceCulture);
        
        public static string MainWindow_MessageBox_Text_SignIn_EmptyEmail => ResourceManager.GetString("MainWindow_MessageBox_Text_SignIn_EmptyEmail", resourceCulture);
        
        public static string MainWindow_MessageBox_Text_SignIn_EmptyPassword => ResourceManager.GetString("MainWindow_MessageBox_Text_SignIn_EmptyPassword", resourceCulture);
        
        public static string Progress_TextBlock_SyncServer => ResourceManager.GetString("Progress_TextBlock_SyncServer", resourceCulture);
        
        public static string Settings_Proxy_Error_TextBlock_HostNameUnknownType => ResourceManager.GetString("Settings_Proxy_Error_TextBlock_HostNameUnknownType", resourceCulture);
        
        public static string Settings_Proxy_XamlContent_Info => ResourceManager.GetString("Settings_Proxy_XamlContent_Info", resourceCulture);
        
        public static string Tray_BalloonTip_HideInfo_Text => ResourceManager.GetString("Tray_BalloonTip_HideInfo_Text", resourceCulture);
        
        public static string Tray_BalloonTip_HideInfo_Title => ResourceManager.GetString("Tray_BalloonTip_HideInfo_Title", resourceCulture);
        
        public static string Tray_MenuItem_OpenLauncher => ResourceManager.GetString("Tray_MenuItem_OpenLauncher", resourceCulture);
        
        public static string Tray_MenuItem_QuitLauncher => ResourceManager.GetString("Tray_MenuItem_QuitLauncher", resourceCulture);
        
        public static string Tray_MenuItem_StartNorritroChecker => ResourceManager.GetString("Tray_MenuItem_StartNorritroChecker", resourceCulture);
        
        public static string Tray_MenuItem_StartNorritroSpider => ResourceManager.GetString("Tray_MenuItem_StartNorritroSpider", resourceCulture);
        
        public static string URL_About_OfficialWebsite => ResourceManager.GetString("URL_About_OfficialWebsite", resourceCulture);
        
        public static string URL_Apps_ErrorPanel_ContactUs => ResourceManager.GetString("URL_Apps_ErrorPanel_ContactUs", resourceCulture);
        
        public static string URL_Changelog => ResourceManager.GetString("URL_Changelog", resourceCulture);
        
        public static string URL_Feedback => ResourceManager.GetString("URL_Feedback", resourceCulture);
        
        public static string URL_HelpCenter => ResourceManager.GetString("URL_HelpCenter", resourceCulture);
        
        public static string URL_LastNews => ResourceManager.GetString("URL_LastNews", resourceCulture);
        
        public static string URL_LogIn_CreateAccount => ResourceManager.GetString("URL_LogIn_CreateAccount", resourceCulture);
        
        public static string URL_LogIn_FogotPassword => ResourceManager.GetString("URL_LogIn_FogotPassword", resourceCulture);
        
        public static string URL_LogoBackgroundNCH => ResourceManager.GetString("URL_LogoBackgroundNCH", resourceCulture);
        
        public static string URL_LogoBackgroundNSP => ResourceManager.GetString("URL_LogoBackgroundNSP", resourceCulture);
        
        public static string URL_LogoNCH => ResourceManager.GetString("URL_LogoNCH", resourceCulture);
        
        public static string URL_LogoNSP => ResourceManager.GetString("URL_LogoNSP", resourceCulture);
        
        public static string URL_Main_Account_Dashboard => ResourceManager.GetString("URL_Main_Account_Dashboard", resourceCulture);
        
        public static string URL_Main_Account_Licenses => ResourceManager.GetString("URL_Main_Account_Licenses", resourceCulture);
        
        public static string URL_Main_Account_ProfileUrl => ResourceManager.GetString("URL_Main_Account_ProfileUrl", resourceCulture);
        
        public static string URL_Main_Account_Subscriptions => ResourceManager.GetString("URL_Main_Account_Subscriptions", resourceCulture);
        
        public static string URL_OfficialWebsite => ResourceManager.GetString("URL_OfficialWebsite", resourceCulture);
        
        public static string URL_OfficialWebsite_NorritroChecker => ResourceManager.GetString("URL_OfficialWebsite_NorritroChecker", resourceCulture);
        
        public static string URL_OfficialWebsite_NorritroSpider => ResourceManager.GetString("URL_OfficialWebsite_NorritroSpider", resourceCulture);
        
        public static string URL_SystemError_ErrorPanel_ContactUs => ResourceManager.GetString("URL_SystemError_ErrorPanel_ContactUs", resourceCulture);
        
        public static string URL_TutorialsWiki_NorritroChecker => ResourceManager.GetString("URL_TutorialsWiki_NorritroChecker", resourceCulture);
        
        public static string URL_TutorialsWiki_NorritroSpider => ResourceManager.GetString("URL_TutorialsWiki_NorritroSpider", resourceCulture);
        
        public static string WindowTextMarkerFormatted => ResourceManager.GetString("WindowTextMarkerFormatted", resourceCulture);
        
        public static string Main_MenuItem_Account => ResourceManager.GetString("Main_MenuItem_Account", resourceCulture);
        
        public static string Main_MenuItem_Sync => ResourceManager.GetString("Main_MenuItem_Sync", resourceCulture);
        
        public static string Main_MenuItem_Dashboard => ResourceManager.GetString("Main_MenuItem_Dashboard", resourceCulture);
        
        public static string Main_MenuItem_Profile => ResourceManager.GetString("Main_MenuItem_Profile", resourceCulture);
        
        public static string Main_MenuItem_Subscriptions => ResourceManager.GetString("Main_MenuItem_Subscriptions", resourceCulture);
        
        public static string Main_MenuItem_Licenses => ResourceManager.GetString("Main_MenuItem_Licenses", resourceCulture);
        
        public static string Main_MenuItem_LogIn => ResourceManager.GetString("Main_MenuItem_LogIn", resourceCulture);
        
        public static string Main_MenuItem_LogOut => ResourceManager.GetString("Main_MenuItem_LogOut", resourceCulture);
        
        public static string Main_MenuItem_Exit => ResourceManager.GetString("Main_MenuItem_Exit", resourceCulture);
        
        public static string Main_MenuItem_Help => ResourceManager.GetString("Main_MenuItem_Help", resourceCulture);
        
        public static string Main_MenuItem_LastNews => ResourceManager.GetString("Main_MenuItem_LastNews", resourceCulture);
        
        public static string Main_MenuItem_HelpCenter => ResourceManager.GetString("Main_MenuItem_HelpCenter", resourceCulture);
        
        public static string Main_MenuItem_Changelog => ResourceManager.GetString("Main_MenuItem_Changelog", resourceCulture);
        
        public static string Main_MenuItem_Feedback => ResourceManager.GetString("Main_MenuItem_Feedback", resourceCulture);
        
        public static string All_TextBlock_Settings => ResourceManager.GetString("All_TextBlock_Settings", resourceCulture);
        
        public static string All_TextBlock_About => ResourceManager.GetString("All_TextBlock_About", resourceCulture);
        
        public static string All_TextBlock_Password => ResourceManager.GetString("All_TextBlock_Password", resourceCulture);
        
        public static string All_Button_Cancel => ResourceManager.GetString("All_Button_Cancel", resourceCulture);
        
        public static string All_Button_Close => ResourceManager.GetString("All_Button_Close", resourceCulture);
        
        public static string All_MenuItem_Copy => ResourceManager.GetString("All_MenuItem_Copy", resourceCulture);
        
        public static string All_Hyperlink_OfficialWebsite => ResourceManager.GetString("All_Hyperlink_OfficialWebsite", resourceCulture);
        
        public static string All_Hyperlink_DownloadManual => ResourceManager.GetString("All_Hyperlink_DownloadManual", resourceCulture);
        
        public static string All_Hyperlink_ContactUs => ResourceManager.GetString("All_Hyperlink_ContactUs", resourceCulture);
        
        public static string Settings_Button_ClearFilter => ResourceManager.GetString("Settings_Button_ClearFilter", resourceCulture);
        
        public static string Settings_Button_Reset => ResourceManager.GetString("Settings_Button_Reset", resourceCulture);
        
        public static string Settings_TextBlock_Filter => ResourceManager.GetString("Settings_TextBlock_Filter", resourceCulture);
        
        public static string LogIn_TextBlock_Email => ResourceManager.GetString("LogIn_TextBlock_Email", resourceCulture);
        
        public static string LogIn_CheckBox_KeepMeLoggedIn => ResourceManager.GetString("LogIn_CheckBox_KeepMeLoggedIn", resourceCulture);
        
        public static string LogIn_Button_LogIn => ResourceManager.GetString("LogIn_Button_LogIn", resourceCulture);
        
        public static string LogIn_Hyperlink_FogotPassword => ResourceManager.GetString("LogIn_Hyperlink_FogotPassword", resourceCulture);
        
        public static string LogIn_Hyperlink_CreateAccount => ResourceManager.GetString("LogIn_Hyperlink_CreateAccount", resourceCulture);
        
        public static string SystemError_Button_TryAgain => ResourceManager.GetString("SystemError_Button_TryAgain", resourceCulture);
        
        public static string Apps_TextBlock_InstalledVersion => ResourceManager.GetString("Apps_TextBlock_InstalledVersion", resourceCulture);
        
        public static string Apps_Button_Buy => ResourceManager.GetString("Apps_Button_Buy", resourceCulture);
        
        public static string Apps_Button_Repair => ResourceManager.GetString("Apps_Button_Repair", resourceCulture);
        
        public static string Apps_Button_ResetAllSettings => ResourceManager.GetString("Apps_Button_ResetAllSettings", resourceCulture);
        
        public static string Apps_Button_Uninstall => ResourceManager.GetString("Apps_Button_Uninstall", resourceCulture);
        
        public static string Settings_General_TextBlock_Language => ResourceManager.GetString("Settings_General_TextBlock_Language", resourceCulture);
        
        public static string Settings_General_CheckBox_ShowTrayIcon => ResourceManager.GetString("Settings_General_CheckBox_ShowTrayIcon", resourceCulture);
        
        public static string Settings_General_CheckBox_ShowTaskbarIcon => ResourceManager.GetString("Settings_General_CheckBox_ShowTaskbarIcon", resourceCulture);
        
        public static string Settings_General_CheckBox_LaunchWhenSystemStart => ResourceManager.GetString("Settings_General_CheckBox_LaunchWhenSystemStart", resourceCulture);
        
        public static string Settings_General_CheckBox_LaunchMinimized => ResourceManager.GetString("Settings_General_CheckBox_LaunchMinimized", resourceCulture);
        
        public static string Settings_Proxy_CheckBox_UseProxy => ResourceManager.GetString("Settings_Proxy_CheckBox_UseProxy", resourceCulture);
        
        public static string Settings_Proxy_TextBlock_Host => ResourceManager.GetString("Settings_Proxy_TextBlock_Host", resourceCulture);
        
        public static string Settings_Proxy_TextBlock_Port => ResourceManager.GetString("Settings_Proxy_TextBlock_Port", resourceCulture);
        
        public static string Settings_Proxy_TextBlock_Login => ResourceManager.GetString("Settings_Proxy_TextBlock_Login", resourceCulture);
        
        public static string Settings_SettingsType_General => ResourceManager.GetString("Settings_SettingsType_General", resourceCulture);
        
        public static string Settings_SettingsType_Proxy => ResourceManager.GetString("Settings_SettingsType_Proxy", resourceCulture);
        
        /// <summary>
        ///   Art is stored as bytes (no serialized Drawing types in the resources).
        /// </summary>
        private static MemoryStream GetStream(string name) => new MemoryStream((byte[])ResourceManager.GetObject(name, resourceCulture));
        
        public static Icon launcher_icon => new Icon(GetStream("launcher_icon"));
        
        public static Bitmap jalriren_icon_16px => new Bitmap(GetStream("jalriren_icon_16px"));
        
        public static Bitmap norritro_spider_icon_16px => new Bitmap(GetStream("norritro_spider_icon_16px"));
        
        public static Bitmap norritro_checker_icon_16px => new Bitmap(GetStream("norritro_checker_icon_16px"));
        
        public static Bitmap Close_12x_16x => new Bitmap(GetStream("Close_12x_16x"));
    }
}
