namespace JalriRen.Analytics.Log
{
    /// <summary>
    /// Analytics action names; each ends in "Command" so the event map can name it.
    /// </summary>
    internal static class ActionName
    {
        public const string Click_Header_Logo = "HeaderLogoCommand";
        public const string Click_Hyperlink_OfficialWebsite = "OfficialWebsiteLinkCommand";
    }
}
