/*
 * Wraps a SettingsType with a title read from resources under Settings_SettingsType_ plus the enum
 * name, and reloads that title when the culture changes.
 */
using JalriRen.Types;

namespace JalriRen.ViewModels.Common.Settings
{
    internal sealed class SettingsTypeItem : SelectItem<SettingsType>
    {        
        public SettingsTypeItem(SettingsType item)
        {
            Item = item;
            SetCultureChanged();
        }

        public override void SetCultureChanged()
        {
            Title = Properties.Resources.ResourceManager.GetString($"Settings_SettingsType_{Item}");
        }
    }
}
