/*
 * Restores and saves each window's size and position in app settings, keyed by window name and by
 * the screen the main window is on. On load it restores the saved state, or fits the window to the
 * screen's working area. It then makes itself the view models' context window and starts tracking
 * moves and resizes. On closing it saves the position only if the window was moved or resized
 * after load. After closing it hands the context window back to its owner.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using JalriRen.Components.Helpers;
using JalriRen.Models.Single.Settings;
using JalriRen.Models.Single.Settings.App;
using JalriRen.ViewModels;
using Screen = System.Windows.Forms.Screen;

namespace JalriRen.Views
{
    internal abstract class BaseWindow : Window
    {
        private const int GWL_STYLE = -16;
        private const int WS_MINIMIZEBOX = 131072;
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Only the size and location handlers set this, and they are attached after the restore in
        /// LoadedHandler, so the restore itself never marks the state as changed.
        /// </summary>
        private bool _windowPositionStateChanged;

        protected BaseWindow()
        {
            Closed += CloseHandler;
            Loaded += LoadedHandler;
        }


        /// <summary>
        /// InitializeFitSize sets this to Maximized when a window with no stored state is larger
        /// than its working area.
        /// </summary>
        protected WindowState DefaultWindowState { get; set; }

        protected virtual string WindowName => GetType().Name;

        /// <summary>
        /// With no stored state, each dimension is clamped to the screen's working area; for
        /// example, a 1200-high window on a 1040-high area becomes 1040 high and defaults to
        /// maximized, and the helper gets a null state.
        /// </summary>
        protected virtual void InitializeFitSize(bool isInitial)
        {
            var storedWindowState = Setting.App.Windows.GetState(CurrentWorkAreaIndex);
            WindowPositionState windowState = null;
            if (storedWindowState == null)
            {
                var workingArea = Screen.FromHandle(new WindowInteropHelper(this).Handle).WorkingArea;
                // Set first time window size
                if (Height > workingArea.Height)
                {
                    Height = workingArea.Height;
                    DefaultWindowState = WindowState.Maximized;
                }

                if (Width > workingArea.Width)
                {
                    Width = workingArea.Width;
                    DefaultWindowState = WindowState.Maximized;
                }
            }
            else
            {
                windowState = storedWindowState;
            }

            WindowStateHelper.RestoreWindowState(this, windowState, isInitial, DefaultWindowState);
        }

        protected void MoveFocusToNext()
        {
            // Go to next control
            var request = new TraversalRequest(FocusNavigationDirection.Next);
            (Keyboard.FocusedElement as UIElement)?.MoveFocus(request);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // When the window was neither moved nor resized, the previously stored state is kept.
            if (_windowPositionStateChanged)
            {
                var windowPositionState = WindowStateHelper.CapturePositionState(this);
                if (windowPositionState != null)
                {
                    Setting.App.Windows.States[CurrentWorkAreaIndex] = windowPositionState;
                    Setting.App.Save();
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Only the current context window gives it back, so closing any other window leaves
            // the context unchanged.
            if (BaseViewModel.ContextWindow == this)
            {
                BaseViewModel.SetContextWindow(Owner);
            }
        }

        #region [ Event Handlers ]

        private void CloseHandler(object sender, EventArgs e)
        {
            InitializeFitSize(true);
        }

        private void LoadedHandler(object sender, RoutedEventArgs e)
        {
            // This must run before the handlers below are attached, or the restore would count as
            // a user change.
            InitializeFitSize(false);
            BaseViewModel.SetContextWindow(this);
            SizeChanged += SizeChangedHandler;
            LocationChanged += LocationChangedHandler;
            SourceInitializedHandler(sender, e);
        }

        #endregion

        /// <summary>
        /// The main window uses its name alone; other windows add the number from the main window's
        /// screen device name, so a device named DISPLAY2 gives "Name 2".
        /// </summary>
        private string CurrentWorkAreaIndex
        {
            get
            {
                var mainWindow = App.Instance?.MainWindow;
                if (mainWindow == null)
                {
                    return string.Empty;
                }

                if (mainWindow == this)
                {
                    return WindowName;
                }

                var screen = Screen.FromHandle(new WindowInteropHelper(mainWindow).Handle);
                return $"{WindowName} {FindWorkArea(screen.DeviceName)}";
            }
        }

        private long FindWorkArea(string workArea)
        {
            if (!string.IsNullOrEmpty(workArea))
            {
                long index;
                // If there are no digits, or too many for a long, TryParse fails and index stays
                // 0.
                long.TryParse(new string(workArea.Where(char.IsDigit).ToArray()), out index);
                return index;
            }

            return 0;
        }

        private void SourceInitializedHandler(object sender, EventArgs e)
        {
            // Only owned windows lose the minimize button.
            if (Owner == null)
            {
                return;
            }

            var handle = new WindowInteropHelper((Window) sender).Handle;
            var style = GetWindowLong(handle, GWL_STYLE);
            // Clears only the WS_MINIMIZEBOX bit and leaves every other style bit of the owned
            // window as it was.
            SetWindowLong(handle, GWL_STYLE, style & ~WS_MINIMIZEBOX);
        }

        private void SizeChangedHandler(object sender, SizeChangedEventArgs e)
        {
            _windowPositionStateChanged = true;
        }

        private void LocationChangedHandler(object sender, EventArgs e)
        {
            _windowPositionStateChanged = true;
        }
    }
}
