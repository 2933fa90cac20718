/*
 * Holds download progress for binding: a text line with the bytes read and the total, a progress
 * fraction, and a flag that keeps the values hidden until the first update. UpdateProgress builds
 * the text on the calling thread and then sets all three properties together through the
 * dispatcher.
 */
using System;
using System.Text;
using JalriRen.Properties;

namespace JalriRen.ViewModels.Common
{
    internal sealed class DownloadModel : NotifyViewModel
    {
        private string _downloadedInfo;
        private double _progress;

        public string DownloadedInfo
        {
            get => _downloadedInfo;
            private set => SetProperty(ref _downloadedInfo, value);
        }
        public double Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }
        /// <summary>
        /// Starts true so the view hides the values until UpdateProgress first runs, and this class
        /// never sets it back to true.
        /// </summary>
        private bool _hideValues = true;
        public bool HideValues
        {
            get => _hideValues;
            private set => SetProperty(ref _hideValues, value);
        }

        public void UpdateProgress(double bytesRead, double totalBytes)
        {
            var unit = Resources.All_TextBlock_MB;
            bytesRead = Math.Round(bytesRead, 2);
            totalBytes = Math.Round(totalBytes, 2);
            // Both inputs are rounded to two decimals before dividing, so 12.345 of 50 gives 12.35
            // / 50 = 0.247. A totalBytes of zero yields Infinity or NaN from the double division
            // instead of throwing.
            var progress = Math.Round(bytesRead / totalBytes, 3);

            var sb = new StringBuilder();
            
            // With an MB unit resource, the text reads "12.35 MB / 50.00 MB".
            sb.Append(bytesRead.ToString("0.00"));
            sb.Append(" ");
            sb.Append(unit);
            sb.Append(" ");
            sb.Append("/");
            sb.Append(" ");

            sb.Append(totalBytes.ToString("0.00"));
            sb.Append(" ");
            sb.Append(unit);

            InvokeOnDispatcher(() =>
            {
                DownloadedInfo = sb.ToString();
                HideValues = false;
                Progress = progress;
            });
        }
    }
}
