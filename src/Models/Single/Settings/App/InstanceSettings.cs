using System.Collections.Generic;

namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// Products (their Guid as text) that were installed and started automatically once; shared by
	/// the vendor's products.
	/// </summary>
	internal sealed class InstanceSettings : BaseSettings
	{
		public HashSet<string> AutoInstall { get; private set; }

		public override void Reset()
		{
			AutoInstall = new HashSet<string>();
		}
	}
}
