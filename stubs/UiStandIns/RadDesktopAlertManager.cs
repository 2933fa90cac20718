// Stand-in for Telerik UI for WPF's desktop alerts: RadDesktopAlertManager shows each alert in a small
// topmost window (Telerik.Windows.DesktopAlert) stacked up from a corner of the work area.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public enum AlertScreenPosition
    {
        BottomRight
    }

    public class DesktopAlertParameters
    {
        public object Header { get; set; }

        public object Content { get; set; }

        /// <summary>Raised with the alert window as sender when the alert is clicked; the alert then closes.</summary>
        public EventHandler Click { get; set; }

        public bool ShowCloseButton { get; set; }

        public bool CanAutoClose { get; set; }

        /// <summary>Milliseconds an auto-closing alert stays open.</summary>
        public int ShowDuration { get; set; }
    }

    public class RadDesktopAlertManager
    {
        private readonly List<DesktopAlert> _alerts = new List<DesktopAlert>();
        private readonly Point _offset;
        private readonly int _spacing;

        /// <param name="position">Corner the alerts stack from (BottomRight is the only one).</param>
        /// <param name="offset">Shift of the stack from the corner.</param>
        /// <param name="spacing">Gap between stacked alerts.</param>
        public RadDesktopAlertManager(AlertScreenPosition position, Point offset, int spacing)
        {
            _offset = offset;
            _spacing = spacing;
        }

        public void ShowAlert(DesktopAlertParameters parameters, bool useAnimation)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            var alert = new DesktopAlert(parameters, useAnimation);
            _alerts.Add(alert);
            alert.SizeChanged += (s, e) => Arrange();
            alert.Closed += (s, e) =>
            {
                _alerts.Remove(alert);
                Arrange();
            };
            alert.Show();
        }

        public void CloseAllAlerts(bool useAnimation)
        {
            foreach (var alert in _alerts.ToArray())
                alert.Close(useAnimation);
        }

        // The oldest alert sits in the corner, newer ones above it.
        private void Arrange()
        {
            Rect area = SystemParameters.WorkArea;
            double bottom = area.Bottom + _offset.Y;
            foreach (var alert in _alerts)
            {
                alert.Left = area.Right - alert.ActualWidth + _offset.X;
                alert.Top = bottom - alert.ActualHeight;
                bottom = alert.Top - _spacing;
            }
        }
    }
}
