using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalriRen._modules
{
    internal static class WebUtils
    {
        /// <summary>
        /// One shared IdnMapping with default settings, used for both Unicode and ASCII host
        /// conversion.
        /// </summary>
        private static readonly IdnMapping _idn = new IdnMapping();

        /// <summary>
        /// Absolute http or https text is returned with isFixedUrl false. Other text, such as
        /// "page.html", is resolved against urlPath or baseUrl, and isFixedUrl is set only when
        /// that gives an http or https URI.
        /// </summary>
        public static Uri ResolveUri(string url, out bool isFixedUrl, Uri baseUrl, Uri urlPath = null)
        {
            isFixedUrl = false;

            var webUrl = ParseHttpUri(url);
            if (webUrl != null)
            {
                return webUrl;
            }

            webUrl = ResolveValidUri(url, baseUrl, urlPath);
            if (webUrl != null)
            {
                isFixedUrl = true;
            }

            return webUrl;
        }

        public static Uri ResolveValidUri(string str, Uri baseUrl, Uri urlPath = null)
        {
            var url = CombineUri(str, baseUrl, urlPath);
            return IsHttpUri(url) ? url : null;
        }

        public static Uri CombineUri(string str, Uri baseUrl, Uri urlPath = null)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                // A blank string returns the base itself, without normalization and possibly null;
                // ResolveValidUri filters out a null or non-http result.
                return urlPath ?? baseUrl;
            }

            try
            {
                // urlPath wins over baseUrl. If the base is null or the Uri constructor rejects
                // the text, the result is null.
                return ConvertCyrillicPathToNiceUrl(new Uri(urlPath ?? baseUrl, str));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Uri ParseHttpUri(string str)
        {
            var url = ParseUri(str);
            return IsHttpUri(url) ? url : null;
        }

        public static Uri ParseUri(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            try
            {
                return ConvertCyrillicPathToNiceUrl(new Uri(str));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsHttpUri(Uri uri)
        {
            if (uri == null)
            {
                return false;
            }

            try
            {
                // IsAbsoluteUri is tested first because reading Scheme on a relative Uri throws.
                return uri.IsAbsoluteUri && ((uri.Scheme == Uri.UriSchemeHttp) || (uri.Scheme == Uri.UriSchemeHttps));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsSameDomain(string str1, string str2, bool strictCompare)
        {
            if (str2 == null)
            {
                throw new ArgumentNullException(nameof(str2));
            }

            if (str1 == null)
            {
                throw new ArgumentNullException(nameof(str1));
            }

            var host1 = GetWwwPrefix(str1);
            var host2 = GetWwwPrefix(str2);

            if (host1 == host2)
            {
                return true;
            }

            if (!strictCompare)
            {
                return false;
            }

            // Only with strictCompare does a subdomain count: "blog.example.com" ends with
            // ".example.com". The leading dot stops "myexample.com" from matching.
            return host1.EndsWith("." + host2, StringComparison.Ordinal) || host2.EndsWith("." + host1, StringComparison.Ordinal);
        }

        public static Uri SanitizeUri(Uri url)
        {
            if (url == null) throw new ArgumentNullException(nameof(url));

            try
            {
                // If any builder or query step throws, the input URI is returned unchanged.
                var builder = new UriBuilder(url);
                builder.Host = DecodeIdn(url.Host);
                builder.Query = HttpUtils.ParseQuery(url.Query).ToString();

                return builder.Uri;
            }
            catch (Exception)
            {
                return url;
            }
        }

        public static string GetWwwPrefix(string url)
        {
            // Strings without the "www." prefix are returned unchanged. Otherwise the first four
            // characters are dropped.
            if (!url.StartsWith("www.", StringComparison.Ordinal))
            {
                return url;
            }

            return url.Substring(4, url.Length - 4);
        }

        public static string DecodeIdn(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                return string.Empty;
            }

            try
            {
                return _idn.GetUnicode(host);
            }
            catch (Exception)
            {
                // ignored
            }

            return host;
        }

        public static Uri[] GetCandidateUris(Uri url, bool tryAllSchemes, bool tryAllSubdomains)
        {
            if (url == null) throw new ArgumentNullException(nameof(url));

            var schemes = new[]
            {
                url.Scheme
            };
            var hosts = new[]
            {
                url.Host
            };
            if (tryAllSchemes)
            {
                // A descending sort on a boolean key is stable, so it moves the URI's own scheme
                // first. A scheme that is neither leaves http before https.
                schemes = new[] { Uri.UriSchemeHttp, Uri.UriSchemeHttps }
                    .OrderByDescending(x => x == url.Scheme)
                    .ToArray();
            }

            if (tryAllSubdomains)
            {
                var host = GetWwwPrefix(url.Host);
                hosts = new[] { host, "www." + host }
                    .OrderByDescending(x => x == url.Host)
                    .ToArray();
            }

            var urls = new List<Uri>();
            foreach (var host in hosts)
            {
                // A failure skips the remaining schemes for that host only, so the array can come
                // back short or empty.
                try
                {
                    foreach (var scheme in schemes)
                    {
                        var uriBuilder = new UriBuilder(url)
                        {
                            Host = host,
                            Scheme = scheme
                        };
                        // The port is reset to 80 or 443, so a custom input port is lost.
                        uriBuilder.Port = uriBuilder.Scheme == Uri.UriSchemeHttp ? 80 : 443;

                        urls.Add(uriBuilder.Uri);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return urls.ToArray();
        }

        private static Uri ConvertCyrillicPathToNiceUrl(Uri url)
        {
            if (url == null)
            {
                return null;
            }

            // The fragment survives this step only when the path is blank or contains the
            // StringResolver.Lookup(3423) text.
            if (!string.IsNullOrWhiteSpace(url.AbsolutePath) && !url.AbsolutePath.Contains(StringResolver.Lookup(3423)))
            {
                var fragmentBuilder = new UriBuilder(url);
                fragmentBuilder.Fragment = string.Empty;
                url = fragmentBuilder.Uri;
            }

            var str = url.AbsoluteUri.TrimEnd();
            var length = str.Length;
            while (length >= 0)
            {
                var index = str.LastIndexOf('%', length - 1);
                if (index == -1)
                {
                    break;
                }

                // The part runs from '%' to the current end, so any visible character decoded from
                // it ends the trim.
                var part = str.Substring(index, length - index);
                if (Uri.UnescapeDataString(part).TrimEnd().Length != 0)
                {
                    break;
                }

                length -= part.Length;
            }

            if (length != url.AbsoluteUri.Length)
            {
                url = new Uri(str.Substring(0, length));
            }

            var uriBuilder = new UriBuilder(url);

            try
            {
                var host = uriBuilder.Host.ToLowerInvariant();
                // A host with any character other than a-z, 0-9, '.' or '-' goes through
                // GetUnicode before GetAscii re-encodes it. If either call throws, the original
                // host stays.
                if (!host.All(c => (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '.' || c == '-'))
                {
                    host = _idn.GetUnicode(host);
                }

                uriBuilder.Host = _idn.GetAscii(host).ToLowerInvariant();
            }
            catch (Exception)
            {
                // ignored
            }

            // This repeats the fragment test on the rebuilt URI, which also catches fragments kept
            // because the path was blank.
            if (!string.IsNullOrWhiteSpace(uriBuilder.Fragment) && !uriBuilder.Fragment.Contains(StringResolver.Lookup(3423)))
            {
                uriBuilder.Fragment = string.Empty;
            }

            return uriBuilder.Uri;
        }
    }
}
