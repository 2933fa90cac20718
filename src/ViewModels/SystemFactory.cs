using System.Windows;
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
		/// Text that starts with Resources.WindowTextMarkerFormatted is markup: the inline content of
		/// a TextBlock, in which &lt;a href="url"&gt;title&lt;/a&gt; becomes a Hyperlink. Any other
		/// text is shown as it is.
		/// </summary>
		public static TextBlock GetFormattedPlainTextBlock(string text)
		{
			string marker = Properties.Resources.WindowTextMarkerFormatted;

			if (!text.StartsWith(marker))
			{
				return new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap };
			}

			string content = text.Substring(marker.Length)
				.Replace("<a href=", "<Hyperlink NavigateUri=")
				.Replace("</a>", "</Hyperlink>");

			return (TextBlock)XamlReader.Parse($"<TextBlock xmlns=\"{PresentationNamespace}\" TextWrapping=\"Wrap\">{content}</TextBlock>");
		}
	}
}
