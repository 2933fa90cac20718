using System.Windows.Controls;
using JalriRen.Types;
using JalriRen.ViewModels.Windows.Settings;

namespace JalriRen.Models.Modules.Settings
{
    /// <summary>
    ///     Модель настроек.
    /// </summary>
    internal sealed class SettingsModel
    {
        /// <summary>
        ///     Тип настроек.
        /// </summary>
        public SettingsType Type { get; private set; }

        /// <summary>
        /// Type is not set by the constructor and stays at its default until SetType is called.
        /// </summary>
        public SettingsModel(BaseSettingsViewModel model, UserControl userControl)
        {
            Model = model;
            Control = userControl;
        }

        /// <summary>
        ///     Модель настроек.
        /// </summary>
        public BaseSettingsViewModel Model { get; }

        /// <summary>
        ///     Пользовательский контрол настроек.
        /// </summary>
        public UserControl Control { get; }

        /// <summary>
        ///     Установить тип настроек.
        /// </summary>
        public void SetType(SettingsType type)
        {
            Type = type;
        }
    }
}
