/*
 * Reads a named value from a subkey under the current user's registry hive and returns null when
 * the subkey or the value is missing.
 */
using Microsoft.Win32;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    public class RegistryWrapper : IRegistry
    {
        public object GetKeyValue(string key, string value)
        {
            RegistryKey regKey = Registry.CurrentUser?.OpenSubKey(key);

            return regKey?.GetValue(value);
        }
    }
}
