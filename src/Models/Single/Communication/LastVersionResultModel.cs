using System;

namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Результат получения последней версии.
    /// </summary>
    internal sealed class LastVersionResultModel : ResultModel
    {
        /// <summary>
        ///     Последняя версия; задаётся только при успехе.
        /// </summary>
        public Version Version { get; set; }
    }
}
