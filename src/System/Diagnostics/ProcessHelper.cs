/*
 * Starts a process and, if the first attempt fails, retries once with shell execution and a
 * looked-up verb; it returns the started Process, or null when both attempts fail.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace System.Diagnostics
{
    internal static class ProcessHelper
    {
        public static Process StartProcess(ProcessStartInfo startInfo)
        {
            if (startInfo == null)
            {
                throw new ArgumentNullException(StringResolver.Lookup(5353));
            }
            // A Win32Exception is swallowed without a message so the retry runs quietly; any other
            // exception shows a message box and then also falls through to the retry.
            try
            {
                return Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringResolver.Lookup(5347), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            try
            {
                // This changes the caller's own ProcessStartInfo, so after a failed first attempt
                // the caller sees UseShellExecute and Verb altered.
                startInfo.UseShellExecute = true;
                startInfo.Verb = StringResolver.Lookup(5157);
                return Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringResolver.Lookup(5347), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;
        }
    }
}
