using System.Collections.Generic;

namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// Window states, keyed by window and screen area.
	/// </summary>
	internal sealed class WindowsSettings : BaseSettings
	{
		public Dictionary<string, WindowPositionState> States { get; private set; }

		/// <summary>
		/// Null when nothing is stored under the key.
		/// </summary>
		public WindowPositionState GetState(string key)
		{
			return States.TryGetValue(key, out var state) ? state : null;
		}

		public override void Reset()
		{
			States = new Dictionary<string, WindowPositionState>();
		}
	}
}
