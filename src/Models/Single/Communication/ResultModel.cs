using JalriRen.Types;

namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Результат запроса к серверу.
    /// </summary>
    internal class ResultModel
    {
        /// <summary>
        ///     Ошибка.
        /// </summary>
        public ErrorType Error { get; set; }

        /// <summary>
        ///     Признак наличия ошибки.
        /// </summary>
        public bool HasError => Error != ErrorType.None;
    }
}
