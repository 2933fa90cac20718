namespace JalriRen.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Logs {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Logs() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JalriRen.Properties.Logs", typeof(Logs).Assembly);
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
        
        internal static string All_TextBlock_AlertTelegram => ResourceManager.GetString("All_TextBlock_AlertTelegram", resourceCulture);
        
        internal static string Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionMessage => ResourceManager.GetString("Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionMessage", resourceCulture);
        
        internal static string Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionVersion => ResourceManager.GetString("Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionVersion", resourceCulture);
        
        internal static string Diagnostic_Main_ApiEvent_AlertTelegram_Launcher => ResourceManager.GetString("Diagnostic_Main_ApiEvent_AlertTelegram_Launcher", resourceCulture);
    }
}
