// Stand-in for Telerik UI for WPF's desktop alerts: the window RadDesktopAlertManager shows one alert in.
// Public so that the namespace Telerik.Windows, which the program imports, exists.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Telerik.Windows
{
    public sealed class DesktopAlert : Window
    {
        private readonly DispatcherTimer _timer;
        private bool _closing;

        internal DesktopAlert(DesktopAlertParameters parameters, bool useAnimation)
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            ResizeMode = ResizeMode.NoResize;
            Topmost = true;
            ShowInTaskbar = false;
            ShowActivated = false;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Width = 320;
            SizeToContent = SizeToContent.Height;
            Background = SystemColors.WindowBrush;
            BorderBrush = SystemColors.ActiveBorderBrush;
            BorderThickness = new Thickness(1);

            var panel = new DockPanel { Margin = new Thickness(12) };
            if (parameters.ShowCloseButton)
            {
                var close = new Button
                {
                    Content = "\u2715",
                    ToolTip = LocalizationManager.GetString("Close", "Close"),
                    VerticalAlignment = VerticalAlignment.Top,
                    Padding = new Thickness(4, 0, 4, 0),
                    Margin = new Thickness(8, 0, 0, 0)
                };
                close.Click += (s, e) => Close(useAnimation);
                DockPanel.SetDock(close, Dock.Right);
                panel.Children.Add(close);
            }
            var header = Text(parameters.Header);
            header.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(Text(parameters.Content));
            Content = panel;

            // The close button handles its own mouse-up, so a click on it does not count as a click on the alert.
            if (parameters.Click != null)
            {
                Cursor = Cursors.Hand;
                MouseLeftButtonUp += (s, e) =>
                {
                    parameters.Click(this, EventArgs.Empty);
                    Close(useAnimation);
                };
            }

            if (parameters.CanAutoClose)
            {
                _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(0, parameters.ShowDuration)) };
                _timer.Tick += (s, e) => Close(useAnimation);
                _timer.Start();
            }
            Closed += (s, e) =>
            {
                _closing = true;
                _timer?.Stop();
            };

            if (useAnimation)
            {
                Opacity = 0;
                Loaded += (s, e) => Fade(1, null);
            }
        }

        internal void Close(bool useAnimation)
        {
            if (_closing)
                return;
            _closing = true;
            _timer?.Stop();
            if (useAnimation)
                Fade(0, Close);
            else
                Close();
        }

        private static FrameworkElement Text(object content)
            => content is string text
                ? new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap }
                : new ContentPresenter { Content = content };

        private void Fade(double to, Action completed)
        {
            var animation = new DoubleAnimation(to, TimeSpan.FromMilliseconds(250));
            if (completed != null)
                animation.Completed += (s, e) => completed();
            BeginAnimation(OpacityProperty, animation);
        }
    }
}
