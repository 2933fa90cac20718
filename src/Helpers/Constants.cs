using System.Collections.Generic;

namespace JalriRen.Helpers
{
    internal static class Constants
    {
        /// <summary>
        /// Analytics action of the header logo; ends in "Command" so the event map can name it.
        /// </summary>
        public const string SetMainUIButton_HomeLogoURL = "HomeLogoUrlCommand";

        /// <summary>
        /// Alert features: kept in the shown-alerts history and part of the alert resource keys.
        /// Spider warns of an ending licence, Checker of an ending trial, ChainReaction is the promo.
        /// </summary>
        public const string Feature_Spider = Config.Feature_LicenceEnd;
        public const string Feature_Checker = Config.Feature_TrialEnd;
        public const string Feature_ChainReaction = Config.Feature_Promo;

        /// <summary>
        /// Key suffix of both alert headers; texts whose key part starts with it get lower-case
        /// token values.
        /// </summary>
        public const string Header_Desk = "_Header";

        /// <summary>
        /// Tokens every alert text may hold, with their values; a new map on each call.
        /// </summary>
        public static Dictionary<string, string> AlertVariableValues()
            => new Dictionary<string, string>
            {
                { AlertStrs.VAR_AppName, Properties.Resources.All_TextBlock_AppName }
            };

        /// <summary>
        /// Parts of the alert resource keys and the tokens replaced in the alert texts.
        /// </summary>
        internal static class AlertStrs
        {
            public const string StrPath_VARDaysLeft = "Alert_DaysLeft_";
            public const string StrSuffix_VARDaysLeft = "_Text";
            public const string StrPath_VARTargetApp = "Alert_TargetApp";
            public const string StrPath_DeskHeader = "DesktopAlert_";
            public const string StrPath_AlertHeader = "Alert_";
            public const string StrPath_DeskContent = "_Content";
            public const string StrPath_AlertXContent = "_XamlContent";
            public const string StrPath_URL = "_Url";

            public const string VAR_AppName = "%APP_NAME%";
            public const string VAR_DaysLeft = "%DAYS_LEFT%";
            public const string VAR_TargetApp = "%TARGET_APP%";
        }
    }

    internal static class ErrorMessages
    {
        public const string UnsupportedApp = "The list of supported apps is not set.";
    }
}
