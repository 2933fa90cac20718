/*
 * Base view model whose dialogs all hang off one window stored statically for the whole process.
 * SetContextWindow records that window, and ShowAlertDialog, ShowConfirmDialog and
 * ShowDialogWindow use it as owner of the dialogs they show. Dialog building runs on the App
 * dispatcher, so without an App instance nothing is shown. It also offers command requery, window
 * activation and analytics logging keyed by the concrete view model's type name.
 */
#region Using Directives

using JalriRen.Views;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

#endregion Using Directives

namespace JalriRen.ViewModels
{
	internal abstract class BaseViewModel : NotifyViewModel
	{
		#region Private Fields

		/// <summary>
		/// Static, so every view model shares the same window, and the last SetContextWindow call
		/// wins.
		/// </summary>
		private static Window _contextWindow;

		#endregion Private Fields

		#region Public Properties

		public static Window ContextWindow
		{
			get => _contextWindow;
			private set => _contextWindow = value;
		}

		/// <summary>
		/// Null when no context window is set; otherwise the runtime type name of that window.
		/// </summary>
		public static string WindowName => ContextWindow?.GetType().Name;

		#endregion Public Properties

		#region Public Methods

		public static void SetContextWindow(Window window)
		{
			ContextWindow = window;
		}

		/// <summary>
		/// Notify user business logic exception
		/// </summary>
		public void ShowAlertDialog(Func<string> contentRes, EventHandler<WindowClosedEventArgs> closed = null, Func<string> okButtonContentRes = null)
		{
			if (contentRes == null)
			{
				throw new NullReferenceException(nameof(contentRes));
			}

			// The content and button delegates run inside the dispatcher callback, so their
			// strings are read when the dialog is built rather than when this method is called.
			ThreadHelper.StartThread(() => InvokeOnDispatcher(() =>
			{
				ActivateWindows();

				var parameters = new DialogParameters();
				parameters.Content = CreateMessageTextBlock(contentRes());
				parameters.Closed = closed;
				parameters.OkButtonContent = okButtonContentRes != null
					? okButtonContentRes()
					: JalriRen.Properties.Resources.All_Button_OK;
				parameters.Header = JalriRen.Properties.Resources.Alert_Common_TextBlock_Header;
				parameters.Owner = ContextWindow;
				parameters.DialogStartupLocation = WindowStartupLocation.CenterOwner;

				RadWindow.Alert(parameters);
			}), true);
		}

		/// <summary>
		/// Confirm business logic action or user chooses
		/// </summary>
		public void ShowConfirmDialog(Func<string> contentRes, EventHandler<WindowClosedEventArgs> closed = null, Func<string> okButtonContentRes = null, Func<string> cancelButtonContentRes = null)
		{
			if (contentRes == null)
			{
				throw new NullReferenceException(nameof(contentRes));
			}

			// Same flow as ShowAlertDialog, but unset button texts fall back to the yes and no
			// resources.
			ThreadHelper.StartThread(() => InvokeOnDispatcher(() =>
			{
				ActivateWindows();

				var parameters = new DialogParameters();
				parameters.Content = CreateMessageTextBlock(contentRes());
				parameters.Closed = closed;
				parameters.OkButtonContent = okButtonContentRes != null
					? okButtonContentRes()
					: JalriRen.Properties.Resources.All_Button_YES;
				parameters.CancelButtonContent = cancelButtonContentRes != null
					? cancelButtonContentRes()
					: JalriRen.Properties.Resources.All_Button_NO;
				parameters.Header = JalriRen.Properties.Resources.Confirm_Common_TextBlock_Header;
				parameters.Owner = ContextWindow;
				parameters.DialogStartupLocation = WindowStartupLocation.CenterOwner;

				RadWindow.Confirm(parameters);
			}), true);
		}

		#endregion Public Methods

		#region Protected Methods

		protected MainWindow GetMainWindow() => App.Instance?.MainWindow as MainWindow;

		/// <summary>
		/// Wizard like window
		/// </summary>
		protected bool? ShowDialogWindow(Window window, Action loadedCallback = null, bool showInTaskbar = false)
		{
			// With a context window the new window is owned by it; without one it is centered on
			// the screen instead.
			if (ContextWindow != null)
			{
				window.Owner = ContextWindow;
			}
			else
			{
				window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}

			if (loadedCallback != null)
			{
				window.Loaded += (s, e) => loadedCallback.Invoke();
			}

			window.ShowInTaskbar = showInTaskbar;

			// ShowDialog blocks the caller until the window closes, then returns its dialog
			// result.
			return window.ShowDialog();
		}

		protected void InvalidateCommands()
		{
			InvokeOnDispatcher(CommandManager.InvalidateRequerySuggested);
		}

		protected void ActivateWindows()
		{
			App.Instance?.MainWindow?.Activate();
			ContextWindow?.Activate();
		}

		protected TextBlock CreateMessageTextBlock(string text)
		{
			TextBlock result = CreateLinkedTextBlock(text);
			// The fixed width is set on top of the linked text block, so alert and confirm
			// messages share one width.
			result.Width = 375d;

			return result;
		}

		protected void LogAnalyticsEvent([CallerMemberName] string actionName = null, object customProperties = null)
		{
			// actionName defaults to the calling member's name, and GetType() gives the derived
			// class, so a parameterless call from a method Start in Main_WindowModel logs
			// Main_WindowModel and Start.
			ServiceLocator.AppAnalytics.Log(GetType().Name, actionName, customProperties);
		}

		#endregion Protected Methods
	}
}
