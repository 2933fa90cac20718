using System.Windows.Controls;
using System.Windows.Markup;

namespace JalriRen.ViewModels
{
	/// <summary>
	/// Builds text blocks from resource texts.
	/// </summary>
	internal static class SystemFactory
	{
		private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

		/// <summary>
		/// The text is markup: the inline content of a TextBlock, in which
		/// &lt;a href="url"&gt;title&lt;/a&gt; becomes a Hyperlink. A leading
		/// Resources.WindowTextMarkerFormatted is dropped.
		/// </summary>
		public static TextBlock GetFormattedPlainTextBlock(string text)
		{
			string marker = Properties.Resources.WindowTextMarkerFormatted;
			if (text.StartsWith(marker))
			{
				text = text.Substring(marker.Length);
			}

			string content = text
				.Replace("<a href=", "<Hyperlink NavigateUri=")
				.Replace("</a>", "</Hyperlink>");

			return (TextBlock)XamlReader.Parse($"<TextBlock xmlns=\"{PresentationNamespace}\" TextWrapping=\"Wrap\">{content}</TextBlock>");
		}
	}
}
