/*
 * Maps string and enum setting keys onto one user-settings store, adding the "SIZER-" prefix to
 * each key before reading or writing. The indexer and the enum-keyed handler methods share that
 * store and the same prefixing. Writes raise an indexer change notification so bound views
 * refresh. SetTstUserSettings must be called before any get or save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows;
using System.Windows.Interop;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.SettingBinding;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Desktop.Plugin;   

    public class TstSettingBackend : ISettingBindingBackend , INotifyPropertyChanged, ISettingsBindingHandler
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every read and write dereferences this store, so a call made before SetTstUserSettings
        /// throws NullReferenceException.
        /// </summary>
        private IUserSettings _tstUserSettings;
        public void SetTstUserSettings(IUserSettings tstUserSettings)
        {
            _tstUserSettings = tstUserSettings;
        }

        /// <summary>
        /// For example, key "Width" becomes "SIZER-Width".
        /// </summary>
        private string GetPrefixedName(string key) => "SIZER-" + key;

        public string this[string key]
        {
            get
            {
                var name = GetPrefixedName(key);
                return _tstUserSettings.GetValue<string>(name);
            }

            set
            {
                var name = GetPrefixedName(key);
                _tstUserSettings.SetValue(name, value);
                // WPF uses "Item[]" for indexer bindings, so every bound indexer entry refreshes,
                // not only the key that changed.
                FirePropertyChanged("Item[]");
            }
        }

        private void FirePropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        
    
    #region ISettingsBindingHandler
        public object GetSettingsBindingValue(SettingsBindingKeys settingsBindingKey)
        {
            // The enum's ToString gives the member name, so this reads the same stored entry as
            // the indexer with that name.
            var name = GetPrefixedName(settingsBindingKey.ToString());
            return _tstUserSettings.GetValue<object>(name);
        }

        public T GetSettingsBindingValue<T>(SettingsBindingKeys settingsBindingKey)
            where T : IConvertible
        {
            var name = GetPrefixedName(settingsBindingKey.ToString());
            return _tstUserSettings.GetValue<T>(name);
        }

        public void SaveSettingsBindingValue(SettingsBindingKeys settingsBindingKey, string Value)
        {
            // Saving goes through the indexer, so it also raises the change notification.
            this[settingsBindingKey.ToString()] = Value;
        }

        #endregion
    }
