/*
 * Keeps per-user string settings in the project's generated Settings class. Any key that does not
 * exist yet gets a user-scoped string property on demand. Get and Set both call AddKey first, so
 * any key can be read or written without a predefined entry, and Set saves the value at once.
 */
using System.Configuration;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;


// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    internal class CustomUserSettings : ICustomUserSettings
    {
        /// <summary>
        /// Does nothing when the key already exists. Otherwise it registers the key with the first
        /// settings provider and reloads, so the new property picks up any value already stored for
        /// it.
        /// </summary>
        private static void AddKey(string key)
        {
            if ( Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(property => property.Name == key) )
            {
                return;
            }

            var provider = Properties.Settings.Default.Providers.Cast<SettingsProvider>().First();

            // Define the Application Settings property
            var newProperty = new SettingsProperty(key)
                              {
                                  PropertyType = typeof (string)
                              };
            newProperty.Attributes.Add(typeof (UserScopedSettingAttribute), new UserScopedSettingAttribute());
            newProperty.Provider = provider;
            newProperty.SerializeAs = SettingsSerializeAs.String;

            // Add the Application Setting to the settings 
            Properties.Settings.Default.Properties.Add(newProperty);

            Properties.Settings.Default.Reload();

        }


        public string Get(string configKey) 
        {
            AddKey(configKey);
            
            return Properties.Settings.Default[configKey] as string;
        }


        public void Set(string key, string value) 
        {
            AddKey(key);

            Properties.Settings.Default[key] = value;
            
            Properties.Settings.Default.Save();
        }
    }
}
