namespace JalriRen.Models.Single.Settings.App
{
	/// <summary>
	/// Saved size, position and state (a System.Windows.WindowState value) of a window.
	/// </summary>
	internal sealed class WindowPositionState
	{
		public double Width { get; set; }

		public double Height { get; set; }

		public double X { get; set; }

		public double Y { get; set; }

		public int WindowState { get; set; }
	}
}
