using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// State carried over a launcher update to the next start.
	/// </summary>
	internal sealed class UpdateSettings : BaseSettings
	{
		public bool MinimizedState { get; set; }

		public bool IsLauncherUpdated { get; set; }

		[JsonConverter(typeof(VersionConverter))]
		public Version FromVersion { get; set; }

		public override void Reset()
		{
			MinimizedState = false;
			IsLauncherUpdated = false;
			FromVersion = null;
		}
	}
}
