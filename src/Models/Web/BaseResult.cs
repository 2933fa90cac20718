using System;
using System.Net;

namespace JalriRen.Models.Web
{
    /// <summary>
    ///     Базовая модель результата.
    /// </summary>
    internal abstract class BaseResult
    {
        /// <summary>
        ///     Конструктор.
        /// </summary>
        protected BaseResult(Uri uri)
        {
            // Null for InternetResult, which does not bind to a single address.
            Uri = uri;
        }

        /// <summary>
        ///     Адрес запроса.
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        ///     Код статуса соединения.
        /// </summary>
        public int? StatusCode;
        /// <summary>
        ///     Статус соединения.
        /// </summary>
        public WebExceptionStatus? WebExceptionStatus;
        /// <summary>
        ///     Другой статус соединения.
        /// </summary>
        public string OtherFailedStatusError;
    }
}
