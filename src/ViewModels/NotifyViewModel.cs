using JalriRen.Components.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace JalriRen.ViewModels
{
	internal abstract class NotifyViewModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region Public Methods

		public virtual void SetCultureChanged()
		{
		}

		#endregion Public Methods

		#region Protected Methods

		protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null, Action<T> changedAction = null)
		{
			// Equal values raise no notification and do not run the handler.
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return;
			}

			field = value;
			RaisePropertyChanged(propertyName);

			// The handler runs after PropertyChanged, so listeners already see the new value.
			changedAction?.Invoke(value);
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void InvokeOnDispatcher(Action callback)
		{
			// Runs synchronously, and does nothing when there is no App instance. Send priority is what
			// Invoke(Action) uses; this overload also exists in Mono's WindowsBase, which the tests run on.
			App.Instance?.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, callback);
		}

		protected virtual void GoUrl(string url)
		{
			JalriRen.Components.Helpers.UrlHelper.GoUrl(url);
		}

		protected TextBlock CreateLinkedTextBlock(string linkName)
		{
			// Null, empty or whitespace-only text is rejected before it reaches the XAML parser.
			if (string.IsNullOrWhiteSpace(linkName))
			{
				throw new NullReferenceException(nameof(linkName));
			}

			// The text is the markup content of a TextBlock, its <a href> links becoming Hyperlinks.
			TextBlock result = SystemFactory.GetFormattedPlainTextBlock(linkName);

			// Every hyperlink in the parsed text is routed through GoUrl, so subclasses can
			// override the navigation.
			foreach (Hyperlink link in result.GetVisualTreeObjects<Hyperlink>())
			{
				link.Click += Hyperlink_Click;
			}

			return result;
		}

		#endregion Protected Methods

		#region Private Methods

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			// A hyperlink without a NavigateUri throws here.
			GoUrl(((Hyperlink)sender).NavigateUri.AbsoluteUri);
		}

		#endregion Private Methods
	}
}
