/*
 * Reads typed setting values. The "Version" key comes from the application version, and other keys
 * are looked up in custom settings under a key prefixed with an id. The string found is returned
 * as is, or parsed as JSON.
 */
using System;
using System.Text.Json;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class ApplicationSettings : IApplicationSettings
    {
        private readonly IAppSettings _appSettings;

        private readonly ICustomAppSettings _customAppSettings;

        private readonly string _id;

        public ApplicationSettings(Guid id, ICustomAppSettings customAppSettings, IAppSettings appSettings)
        {
            _customAppSettings = customAppSettings;
            _appSettings = appSettings;
            _id = id.ToString();
        }

        /// <summary>
        /// With only this constructor there are no custom settings, so every key except "Version"
        /// yields the default value.
        /// </summary>
        public ApplicationSettings(IAppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        public TValue GetValue<TValue>(string key)
        {
            string stringValue;
            // "Version" is checked first, so it is answered even when no custom settings were
            // given.
            if (key == "Version")
            {
                stringValue = _appSettings.AppVersion;
            }
            else if (_customAppSettings != null)
            {
                // The id string is put directly in front of the key, with no separator, to scope
                // the lookup.
                stringValue = _customAppSettings.Get(_id + key);
            }
            else
            {
                return default;
            }

            if (stringValue == null)
                return default;

            // Strings skip JSON parsing. Any other type is deserialized, and a parse failure
            // yields default instead of throwing.
            if (typeof(TValue) == typeof(string))
                return (TValue)(object)stringValue;

            TValue value;
            try
            {
                value = JsonSerializer.Deserialize<TValue>(stringValue);
            }
            catch
            {
                value = default;
            }

            return value;
        }
    }
}
