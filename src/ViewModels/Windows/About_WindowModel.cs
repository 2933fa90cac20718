/*
 * View model for the about window: two commands each log an analytics event and open the official
 * website, and the version texts are formatted once in the constructor from the entry assembly's
 * version.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Windows.Input;

#endregion Using Directives

namespace JalriRen.ViewModels.Windows
{
	internal sealed class About_WindowModel : BaseDialogViewModel
	{
		#region Fields

		private readonly ICommand _logoUrl;
		private readonly ICommand _officialWebsiteUrl;

		private readonly string _marketingName;
		private readonly string _versionText;
		private readonly string _licenseState;

		#endregion Fields

		#region Properties

		public ICommand LogoUrlCommand => _logoUrl;
		public ICommand OfficialWebsiteUrlCommand => _officialWebsiteUrl;

		public string MarketingName => _marketingName;
		public string VersionText => _versionText;
		public string LicenseState => _licenseState;

		#endregion Properties

		#region Constructor

		public About_WindowModel()
		{
			_logoUrl = new RelayCommand(a => LogoUrl());
			_officialWebsiteUrl = new RelayCommand(a => OfficialWebsiteUrl());

			Version assemblyVersion = Assembly.GetEntryAssembly().GetName().Version;

			_versionText = string.Format(JalriRen.Properties.Resources.About_TextBlock_Version, assemblyVersion.ToString(4));
			_marketingName = string.Format(JalriRen.Properties.Resources.All_TextBlock_AppName, assemblyVersion.ToString(2));
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// The logo and the website hyperlink open the same URL resource but log different action
		/// names.
		/// </summary>
		private void LogoUrl()
		{
			LogAnalyticsEvent(JalriRen.Analytics.Log.ActionName.Click_Header_Logo);

			GoUrl(JalriRen.Properties.Resources.URL_About_OfficialWebsite);
		}

		private void OfficialWebsiteUrl()
		{
			LogAnalyticsEvent(JalriRen.Analytics.Log.ActionName.Click_Hyperlink_OfficialWebsite);

			GoUrl(JalriRen.Properties.Resources.URL_About_OfficialWebsite);
		}

		#endregion Methods
	}
}
