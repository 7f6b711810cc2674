// Missing piece written from its implementer (190 TstSettingBackend): the user settings read and saved by key.
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.UI.SettingBinding
{
    public interface ISettingsBindingHandler
    {
        object GetSettingsBindingValue(SettingsBindingKeys settingsBindingKey);

        T GetSettingsBindingValue<T>(SettingsBindingKeys settingsBindingKey) where T : IConvertible;

        void SaveSettingsBindingValue(SettingsBindingKeys settingsBindingKey, string Value);
    }
}
