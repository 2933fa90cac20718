using Newtonsoft.Json;

namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// Remembered login (encrypted by AuthService) and the machine id.
	/// </summary>
	internal sealed class AuthSettings : BaseSettings
	{
		[JsonProperty("HWID")]
		private string _hwid;

		/// <summary>
		/// Hex of the random key the stamp and email were encrypted with.
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// Base64 of the encrypted stamp.
		/// </summary>
		public string Stamp { get; set; }

		/// <summary>
		/// Base64 of the encrypted email.
		/// </summary>
		public string Email { get; set; }

		public string GetHWID() => _hwid;

		public void SetHWID(string hwid) => _hwid = hwid;

		/// <summary>
		/// Forgets the login; the machine id is kept, as it belongs to the computer, not to the
		/// login.
		/// </summary>
		public override void Reset()
		{
			Key = null;
			Stamp = null;
			Email = null;
		}
	}
}
