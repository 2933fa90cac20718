using System;
using System.Collections.Generic;

namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// Feature alerts already shown, and when each was shown last.
	/// </summary>
	internal sealed class ResentSettings : BaseSettings
	{
		public HashSet<string> ShownAlerts { get; private set; }

		public Dictionary<string, DateTime> LastDateTimeForAlertDictionary { get; private set; }

		public override void Reset()
		{
			ShownAlerts = new HashSet<string>();
			LastDateTimeForAlertDictionary = new Dictionary<string, DateTime>();
		}
	}
}
