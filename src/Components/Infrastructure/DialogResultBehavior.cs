/*
 * Attached property that lets a binding or setter close a WPF dialog by copying its new value into
 * Window.DialogResult.
 */
using System.Windows;

namespace JalriRen.Components.Infrastructure {
	internal sealed class DialogResultBehavior : DependencyObject {
		public static readonly DependencyProperty DialogResultProperty
			= DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogResultBehavior), new PropertyMetadata(OnDialogResultChanged));

		public static void SetDialogResult(Window window, bool? value)
			=> window.SetValue(DialogResultProperty, value);

		private static void OnDialogResultChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var window = sender as Window;
			if (window == null)
				return;
			// The first result wins: once DialogResult holds a value, later changes are ignored,
			// because assigning DialogResult closes the dialog.
			var dialogResult = window.DialogResult;
			if (!dialogResult.HasValue)
				window.DialogResult = e.NewValue as bool?;
		}
	}
}
