using System;

namespace JalriRen.Models.Single.Communication
{
    /// <summary>
    ///     Приложение и его лицензия по данным сервера.
    /// </summary>
    internal sealed class AppModel
    {
        /// <summary>
        ///     Конструктор. Пустая или неразборчивая версия становится 0.0.0.0.
        /// </summary>
        public AppModel(Guid guid, bool hasLicense, bool hadLicense, bool hasTrial, int daysLeft, string lastVersion)
        {
            Guid = guid;
            HasLicense = hasLicense;
            HadLicense = hadLicense;
            HasTrial = hasTrial;
            DaysLeft = daysLeft;
            LastVersion = Version.TryParse(lastVersion, out Version version) ? version : new Version(0, 0, 0, 0);
        }

        public Guid Guid { get; }
        public bool HasLicense { get; }
        public bool HadLicense { get; }
        public bool HasTrial { get; }
        public int DaysLeft { get; }

        /// <summary>
        ///     Последняя версия; никогда не null.
        /// </summary>
        public Version LastVersion { get; }
    }
}
