// Stand-in for the WpfScreenHelper package's Screen: the bounds of the virtual screen (all
// monitors together), in WPF units.
using System.Windows;

namespace WpfScreenHelper
{
    public static class Screen
    {
        public static double SystemHeight => SystemParameters.VirtualScreenHeight;

        public static double SystemWidth => SystemParameters.VirtualScreenWidth;

        public static double AllScreensTop => SystemParameters.VirtualScreenTop;

        public static double AllScreensLeft => SystemParameters.VirtualScreenLeft;
    }
}
