// Stand-in for WPF's MessageBox in tests under Mono: with nobody to show a message to, it throws it instead.
namespace System.Windows
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) =>
            throw new InvalidOperationException(caption + ": " + messageBoxText);
    }

    public enum MessageBoxButton { OK = 0 }

    public enum MessageBoxImage { Hand = 16 }

    public enum MessageBoxResult { OK = 1 }
}
