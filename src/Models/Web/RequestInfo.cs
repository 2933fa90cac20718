/*
 * Describes one web request: target URI plus proxy, user agent, timeout and an optional
 * authorization header.
 */
using System;
using System.Net;
using JalriRen.Consts;
using JalriRen.Models.Single;

namespace JalriRen.Models.Web
{
	internal sealed class RequestInfo
	{
		private readonly Uri _requestUri;

		public RequestInfo(Uri requestUri)
		{
			_requestUri = requestUri;
			// Takes the proxy held at construction; a proxy rebuilt later does not reach this
			// object unless set here.
			WebProxy = Setting.User.Proxy.WebProxy;
			RequestTimeout = ScanConsts.RequestTimeout;
			UserAgent = ScanConsts.UA_CHROME_WINDOWS_10;
		}

		public Uri RequestUri
		{
			get { return _requestUri; }
		}

		public IWebProxy WebProxy { get; set; }

		public string UserAgent { get; set; }

		public int RequestTimeout { get; set; }
		public string AuthorizationHeader { get; set; }
	}
}
