/*
 * Adds the System.Configuration settings-saving event to the base settings contract.
 */
using Cyravex.Base.Settings;
using System.Configuration;

namespace Cyravex.Base.Windows.Settings {
  public interface IWindowsAppSettingsBase : IAppSettingsBase {
    event SettingsSavingEventHandler SettingsSaving;
  }
}
