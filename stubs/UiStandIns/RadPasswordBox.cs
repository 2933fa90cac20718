// Stand-in for Telerik UI for WPF's RadPasswordBox: a plain PasswordBox wrapped in a control that views
// place in XAML and whose Password view models read and write.
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadPasswordBox : UserControl
    {
        private readonly PasswordBox _box = new PasswordBox();

        public RadPasswordBox()
        {
            Content = _box;
            // Focus() on the control lands in the inner box; Tab goes straight to the inner box.
            Focusable = true;
            IsTabStop = false;
        }

        public string Password
        {
            get => _box.Password;
            set => _box.Password = value ?? string.Empty;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                _box.Focus();
        }
    }
}
