/*
 * Parses URL query strings into name/value collections and builds URIs from such collections.
 * Parsing removes a leading '?' and passes the rest to a splitter that decodes each pair. Building
 * fills the private HttpQSCollection, whose ToString writes its pairs as an encoded query that
 * BuildUrl sets on a UriBuilder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;

namespace JalriRen._modules
{
    internal sealed class HttpUtils
    {
        public static NameValueCollection ParseQuery(string qs)
        {
            return QS_ToNameValueCollection(qs, Encoding.UTF8);
        }

        /// <summary>
        /// Returns an HttpQSCollection rather than a plain NameValueCollection, so BuildUrl's call
        /// to query.ToString() yields encoded pairs.
        /// </summary>
        public static NameValueCollection ToNameValueCollection(Dictionary<string, string> dict)
        {
            if (dict == null)
            {
                throw new ArgumentNullException("dict");
            }

            HttpQSCollection result = new HttpQSCollection();
            foreach (KeyValuePair<string, string> pair in dict)
            {
                result.Add(pair.Key, pair.Value);
            }

            return result;
        }

        public static Uri AppendQuery(Uri baseUri, Dictionary<string, string> query)
        {
            return BuildUrl(baseUri, ToNameValueCollection(query));
        }
        
        public static Uri BuildUrl(Uri baseUri, NameValueCollection query)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException("baseUri");
            }

            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            UriBuilder uriBuilder = new UriBuilder(baseUri);
            uriBuilder.Query = query.ToString();
            uriBuilder.Fragment = string.Empty;

            return uriBuilder.Uri;
        }

        /// <summary>
        /// Null arguments throw. An empty string or a lone "?" gives an empty collection.
        /// </summary>
        private static NameValueCollection QS_ToNameValueCollection(string qs, Encoding e)
        {
            if (qs == null)
            {
                throw new ArgumentNullException("qs");
            }

            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (qs.LongCount() == 0)
            {
                return new HttpQSCollection();
            }

            if (qs.Length == 1 && qs[0] == '?')
            {
                return new HttpQSCollection();
            }

            // if the query string starts with '?' then skip it
            if (qs[0] == '?')
            {
                qs = qs.Substring(1);
            }

            HttpQSCollection result = new HttpQSCollection();
            QS_ToList(qs, e, result);
            return result;
        }

        /// <summary>
        /// Adds one entry to h for each '&amp;'-separated segment, scanning forward from a. It
        /// stops after the first segment that has no '&amp;' after it.
        /// </summary>
        private static void QS_ToList(string s, Encoding e, NameValueCollection h)
        {
            string q;
            int l;
            bool z;
            int a, b;
            int i;
            int y;

            if (s.Length == 0)
            {
                return;
            }

            // Split on the raw '&' and '=' first; each name and value is decoded once below.
            q = s;
            l = q.Length;
            a = 0;
            z = true;

            while (a <= l)
            {
                b = -1;
                i = -1;
                for (y = a; y < l; y++)
                {
                    // Only the first '=' in a segment splits the name from the value, so "a=b=c"
                    // gives the name "a" and the value "b=c".
                    if (b == -1 && q[y] == '=')
                    {
                        b = y + 1;
                    }
                    else if (q[y] == '&')
                    {
                        i = y;
                        break;
                    }
                }

                // On the first segment only, a '?' still at the start of s is skipped. The '='
                // position b came from the raw scan, so the name substring still ends just before
                // '='.
                if (z)
                {
                    z = false;
                    if (q[a] == '?')
                    {
                        a++;
                    }
                }

                string name, value;
                // A segment without '=' is stored under a null key, and its whole text becomes the
                // value.
                if (b == -1)
                {
                    name = null;
                    b = a;
                }
                else
                {
                    name = HttpUtility.UrlDecode(q.Substring(a, b - a - 1));
                }

                // When no '&' follows, this is the last segment: it runs to the end of the string,
                // and a = -1 ends the loop. Tracing "a=1&b": the first pass adds ("a","1") and
                // sets a=4, and the second adds (null,"b").
                if (i < 0)
                {
                    a = -1;
                    i = q.Length;
                }
                else
                {
                    a = i + 1;
                }
                value = HttpUtility.UrlDecode(q.Substring(b, i - b));

                h.Add(name, value);

                if (a == -1)
                {
                    break;
                }
            }
        }

        private sealed class HttpQSCollection : NameValueCollection
        {
            public override string ToString()
            {
                int z;
                if (Count == 0)
                {
                    return string.Empty;
                }

                int n;
                StringBuilder q = new StringBuilder();
                string[] k = AllKeys;
                for (n = 0; n < Count; ++n)
                {
                    // Null keys print as empty names, and UrlEncode turns spaces into '+'. So
                    // {a:"x y", null:"b"} writes "a=x+y&=b&" before the trim below.
                    q.AppendFormat("{0}={1}&", HttpUtility.UrlEncode(k[n] ?? string.Empty), HttpUtility.UrlEncode(this[k[n]]) ?? string.Empty);
                }

                if (q.Length > 0)
                {
                    z = q.Length - 1;
                    q.Remove(z, 1);
                }

                return q.ToString();
            }
        }
    }
}
