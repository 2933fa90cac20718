using JalriRen.Types;

namespace JalriRen.Models.Web
{
    /// <summary>
    ///     Модель результата проверки соединения.
    /// </summary>
    internal sealed class InternetResult : BaseResult
    {
        /// <summary>
        ///     Конструктор.
        /// </summary>
        public InternetResult() : base(null)
        {
        }

        /// <summary>
        ///     Признак доступности интернет соединения.
        /// </summary>
        public bool HasInternetConnection;

        /// <summary>
        ///     Ошибка.
        /// </summary>
        public ErrorType Error;
    }
}
