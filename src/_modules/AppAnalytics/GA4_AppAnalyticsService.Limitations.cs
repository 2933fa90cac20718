namespace JalriRen._modules.AppAnalytics
{
	internal sealed partial class GA4_AppAnalyticsService
	{
		private static partial class Limitations
		{
			/// <summary>
			/// Text longer than maxLength is cut to maxLength; other values pass unchanged.
			/// </summary>
			private static object FitValue(object value, int maxLength)
				=> value is string text ? text.Truncate(maxLength) : value;
		}
	}
}
