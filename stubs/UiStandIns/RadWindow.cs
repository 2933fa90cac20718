// Stand-in for Telerik UI for WPF's RadWindow dialogs: Alert and Confirm show a plain modal WPF window
// built from DialogParameters and report the user's choice through its Closed handler.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public static class RadWindow
    {
        /// <summary>Shows a modal message with an OK button.</summary>
        public static void Alert(DialogParameters parameters) => Show(parameters, false);

        /// <summary>Shows a modal question with OK and Cancel buttons.</summary>
        public static void Confirm(DialogParameters parameters) => Show(parameters, true);

        /// <summary>
        /// Closed gets DialogResult true for OK, false for Cancel (also Esc in a confirm) and null when
        /// the window is closed any other way (title bar, Alt+F4).
        /// </summary>
        private static void Show(DialogParameters parameters, bool confirm)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            bool? result = null;
            var window = new Window
            {
                Title = Convert.ToString(parameters.Header),
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                MinWidth = 280
            };

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 16, 0, 0)
            };
            void addButton(object content, bool? value)
            {
                var button = new Button
                {
                    Content = content,
                    MinWidth = 80,
                    Margin = new Thickness(8, 0, 0, 0),
                    Padding = new Thickness(8, 2, 8, 2),
                    IsDefault = value == true,
                    IsCancel = value == false
                };
                button.Click += (s, e) =>
                {
                    result = value;
                    window.Close();
                };
                buttons.Children.Add(button);
            }
            addButton(parameters.OkButtonContent ?? LocalizationManager.GetString("Ok", "OK"), true);
            if (confirm)
                addButton(parameters.CancelButtonContent ?? LocalizationManager.GetString("Cancel", "Cancel"), false);

            var panel = new DockPanel { Margin = new Thickness(16) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new ContentPresenter { Content = parameters.Content, MaxWidth = 480 });
            window.Content = panel;

            // A window that was never shown or is already closed cannot own the dialog.
            var owner = parameters.Owner;
            if (owner != null && PresentationSource.FromVisual(owner) != null)
                window.Owner = owner;
            window.WindowStartupLocation = window.Owner == null && parameters.DialogStartupLocation == WindowStartupLocation.CenterOwner
                ? WindowStartupLocation.CenterScreen
                : parameters.DialogStartupLocation;

            window.Closed += (s, e) => parameters.Closed?.Invoke(window, new WindowClosedEventArgs(result));
            window.ShowDialog();
        }
    }

    public class DialogParameters
    {
        public object Header { get; set; }

        public object Content { get; set; }

        public object OkButtonContent { get; set; }

        public object CancelButtonContent { get; set; }

        public Window Owner { get; set; }

        public WindowStartupLocation DialogStartupLocation { get; set; } = WindowStartupLocation.CenterOwner;

        /// <summary>Same setting as DialogStartupLocation.</summary>
        public WindowStartupLocation WindowStartupLocation
        {
            get => DialogStartupLocation;
            set => DialogStartupLocation = value;
        }

        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    public class WindowClosedEventArgs : EventArgs
    {
        internal WindowClosedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
