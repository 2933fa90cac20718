// Stand-ins for WPF's Window, UserControl and TextBlock in tests under Mono: only the types, for the view-model fields typed by them.
namespace System.Windows
{
    public class Window
    {
    }
}

namespace System.Windows.Controls
{
    public class UserControl
    {
    }

    public class TextBlock
    {
    }
}
