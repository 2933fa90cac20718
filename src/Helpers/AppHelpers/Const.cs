namespace JalriRen.Helpers.AppHelpers
{
	internal static class Const
	{
		/// <summary>
		/// Added to the main window's title when the launcher runs as a beta.
		/// </summary>
		public const string VersionPostfix = " (beta)";
	}
}
