namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Результат отправки аналитики лаунчера.
    /// </summary>
    internal sealed class AnalyticsResultModel : ResultModel
    {
        /// <summary>
        ///     Сервер просит прислать данные об устройстве.
        /// </summary>
        public bool NeedSendDeviceData { get; set; }
    }
}
