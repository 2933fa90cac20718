using System;
using JalriRen.Types;

namespace JalriRen.Models.Web
{
    /// <summary>
    ///     Модель результата скачивания.
    /// </summary>
    internal sealed class DownloadingResult : BaseResult
    {
        /// <summary>
        ///     Путь к скачанному файлу.
        /// </summary>
        private readonly string _filePath;

        /// <summary>
        ///     Конструктор.
        /// </summary>
        public DownloadingResult(Uri uri, string filePath) : base(uri)
        {
            // The file may not exist; check IsSuccessDownload before using FilePath.
            _filePath = filePath;
        }

        /// <summary>
        ///     Путь к скачанному файлу.
        /// </summary>
        public string FilePath => _filePath;

        /// <summary>
        ///     Признак успешного скачивания.
        /// </summary>
        public bool IsSuccessDownload;

        /// <summary>
        ///     Ошибка.
        /// </summary>
        public ErrorType Error;
    }
}
