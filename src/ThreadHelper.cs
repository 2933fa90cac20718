/*
 * Creates threads that carry the app's culture, applied through the language service resolved once
 * in the static constructor. The Create methods return an unstarted thread; the Start methods
 * create and start it in one step, and the parameterized form passes its argument to Start.
 */
using System.Threading;
using JalriRen.Autofac;
using JalriRen.Services.Single.Views;

namespace JalriRen
{
    internal static class ThreadHelper
    {
        private static readonly ILangService _langService;
        static ThreadHelper() { _langService = Injection.Resolve<ILangService>(); }

        public static Thread StartThread(ThreadStart start, bool isBackground = true)
        {
            Thread thread = CreateThread(start, isBackground);
            thread.Start();
            return thread;
        }

        public static Thread StartThreadWithArgument(ParameterizedThreadStart start, object argument, bool isBackground = true)
        {
            Thread thread = CreateThreadWithArgument(start, isBackground);
            thread.Start(argument);
            return thread;
        }

        public static Thread CreateThread(ThreadStart start, bool isBackground = true)
        {
            Thread thread = new Thread(start);
            // Defaults to background, so these threads do not keep the process alive once the
            // foreground threads end.
            thread.IsBackground = isBackground;
            // SetAppCulture is called on the unstarted thread, before any of its code runs.
            _langService.SetAppCulture(thread);
            return thread;
        }

        public static Thread CreateThreadWithArgument(ParameterizedThreadStart start, bool isBackground = true)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = isBackground;
            _langService.SetAppCulture(thread);
            return thread;
        }
    }
}
