/*
 * Runs an action synchronously on the UI thread through the application's Dispatcher, blocking the
 * caller until the action finishes.
 */
using System;
using System.Windows;

namespace JalriRen
{
    internal static class SystemHelper
    {
        public static void InvokeOnUiThread(Action action)
        {
            Application application = App.Instance;
            // With no application or dispatcher the call returns quietly without running the
            // action, and the null-action check is never reached.
            if (application == null)
            {
                return;
            }
            var dispatcher = application.Dispatcher;
            if (dispatcher == null)
            {
                return;
            }
            if (action == null)
            {
                throw new ArgumentNullException(StringResolver.Lookup(5767));
            }
            dispatcher.Invoke(action);
        }
    }
}
