// Stand-in for WPF's Application in tests under Mono: there is no running application, so Current is null and code
// that posts to the application's dispatcher skips it.
namespace System.Windows
{
    public class Application
    {
        public static Application Current => null;
    }
}
