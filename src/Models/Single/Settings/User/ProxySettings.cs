/*
 * Proxy settings group; CreateWebProxy turns the stored fields into a WebProxy that is never
 * serialized.
 */
using System.Net;
using Newtonsoft.Json;
using JalriRen.Consts;

namespace JalriRen.Models.Single.Settings.User
{
    internal sealed class ProxySettings : BaseSettings
    {
        public bool UseProxy { get; set; }

        public string HostOrIP { get; set; }

        public int Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }
        
        /// <summary>
        /// Left out of JSON, so after loading it stays null until CreateWebProxy runs.
        /// </summary>
        [JsonIgnore]
        public WebProxy WebProxy { get; set; }

        public override void Reset()
        {
            UseProxy = false;
            HostOrIP = string.Empty;
            Port = ScanConsts.ProxyPort;
            Login = string.Empty;
            Password = string.Empty;
            WebProxy = null;
        }

        public void CreateWebProxy()
        {
            // With UseProxy false this sets null, discarding any proxy built earlier.
            WebProxy = UseProxy ? GetWebProxy() : null;
        }

        private WebProxy GetWebProxy()
        {
            try
            {
                var webProxy = new WebProxy(HostOrIP, Port);
                // Credentials are attached only when Login is non-empty; an empty Password is
                // still sent with a login.
                if (string.IsNullOrEmpty(Login) == false)
                {
                    webProxy.Credentials = new NetworkCredential(Login, Password);
                }

                return webProxy;
            }
            catch
            {
                return null;
            }
        }
    }
}
