/*
 * Keeps engine settings in an in-memory dictionary, seeded with the UI language, the metric system
 * and a null DefaultsSI entry. Values live only as long as the instance.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine
{
    public class WinApplicationSettingStorage : global::Sts.Engine.IApplicationSettingStorage
    {
        private readonly Dictionary<string, object> settings;

        public WinApplicationSettingStorage()
        {
            settings = new Dictionary<string, object> { { "UILanguage", "en" }, { "MetricSystem", "SI" }, { "DefaultsSI", null } };
        }

        public WinApplicationSettingStorage(string language, string metricSystem)
        {
            // The language and metric system are stored as given, so null arguments are kept as
            // null values.
            settings = new Dictionary<string, object> { { "UILanguage", language }, { "MetricSystem", metricSystem }, { "DefaultsSI", null } };
        }

        /// <summary>
        /// Returns null both for a missing key and for a stored value that is not a T. The class
        /// constraint on T is what allows the as cast.
        /// </summary>
        public T GetKey<T>(string key) where T : class
        {
            if (settings.TryGetValue(key, out var value))
            {
                return value as T;
            }
            return default;
        }

        /// <summary>
        /// The indexer adds a new key or overwrites an existing one, so saving never throws on a
        /// duplicate key.
        /// </summary>
        public void SaveKey<T>(string key, T value)
        {
            settings[key] = value;
        }
    }
}
