using System.Threading;

namespace JalriRen.Helpers
{
    internal static class CloseEvent
    {
        /// <summary>
        /// Holds the calling (worker) thread for the given time, e.g. to let a closing window go
        /// before the next one is shown.
        /// </summary>
        public static void UnHold(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
