/*
 * Settings group holding one analytics client id that persists once set.
 */
using Newtonsoft.Json;

namespace JalriRen.Models.Single.Settings
{
	internal sealed class CommonSettings : BaseSettings
	{
		public CommonSettings() : this(null)
		{
		}

		[JsonConstructor]
		public CommonSettings(string ga4_AnonymousClientId)
		{
			// A null or empty id, as from the parameterless constructor or JSON without it, gets a
			// fresh one from GA4_AppHelper.
			GA4_AnonymousClientId = string.IsNullOrEmpty(ga4_AnonymousClientId) ? JalriRen._modules.AppAnalytics.GA4_AppHelper.CreateClientId() : ga4_AnonymousClientId;
		}

		public string GA4_AnonymousClientId { get; }

		public override void Reset()
		{
		}
	}
}
