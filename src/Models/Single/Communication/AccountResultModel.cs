namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Результат получения данных аккаунта.
    /// </summary>
    internal sealed class AccountResultModel : ResultModel
    {
        /// <summary>
        ///     Имя пользователя.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        ///     Папка настроек пользователя.
        /// </summary>
        public string SettingsFolder { get; set; }

        /// <summary>
        ///     Пользователь принадлежит вендору.
        /// </summary>
        public bool IsUserNorritro { get; set; }
    }
}
