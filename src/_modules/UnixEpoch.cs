using System;
using System.Globalization;
using System.Net;

namespace JalriRen._modules
{
    internal static class UnixEpoch
    {
        private static readonly DateTime _unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Null until the first TimeWeb read.
        /// </summary>
        private static long? TimeDiff = null;

        public static long Time { get { return (long) (DateTime.UtcNow - _unixEpoch).TotalSeconds; } }
        /// <summary>
        /// The offset is fetched on first use and then cached, including a 0 from a failed fetch,
        /// so there is no retry.
        /// </summary>
        public static long TimeWeb { get { return Time + (long) (TimeDiff ?? (TimeDiff = GetTimeDiff_Web())); } }

        private static long GetTimeDiff_Web()
        {
            HttpWebResponse response;
            DateTime dateTimeNow;
            TimeSpan dt;
            HttpWebRequest request = (HttpWebRequest) WebRequest.Create(new Uri("https://www.google.com"));
            request.Proxy = WebRequest.GetSystemWebProxy();
            // Bypasses caches so the response reflects the server's current clock.
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            request.Timeout = Consts.ScanConsts.RequestTimeout;
            try
            {
                using (response = request.GetResponse() as HttpWebResponse)
                {
                    if (response == null || response.StatusCode != HttpStatusCode.OK)
                    {
                        // A non-OK response, an exception or a timeout all give an offset of 0.
                        return 0;
                    }

                    dateTimeNow = DateTime.UtcNow;
                    // Positive when the local clock is behind the server. The Date header is the
                    // server's clock; LastModified is the local time when a page has no
                    // Last-Modified header.
                    dt = DateTime.Parse(response.Headers[HttpResponseHeader.Date], CultureInfo.InvariantCulture).ToUniversalTime() - dateTimeNow;

                    //если dt < 10 минут, то считаем, что разница со временем сервера - ноль
                    return (dt.Ticks >= 600000000L) || (dt.Ticks <= -600000000L) ? (long) Math.Round(dt.TotalSeconds) : 0;
                }
            }
            catch
            {
            }

            return 0;
        }
    }
}
