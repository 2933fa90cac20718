using System.Collections.Generic;

namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Результат получения приложений.
    /// </summary>
    internal sealed class AppsResultModel : ResultModel
    {
        /// <summary>
        ///     Приложения; заполняются только при успехе.
        /// </summary>
        public List<AppModel> Apps { get; set; }
    }
}
