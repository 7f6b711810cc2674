/*
 * Condition that reads one configuration key and is true only when its value is "true" in any
 * letter case. The web configuration's plugin settings are checked first when that service is
 * registered and holds the key; otherwise the general configuration is read.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.TstCloud.Business.Web.Services;
using Cyravex.Business.Configuration;
using Cyravex.ServiceLocation;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "IsConfigValueTrueCondition")]
	[UsedImplicitly]
    public class IsConfigValueTrueCondition : ConditionBase
    {
        private const string ActiveConfigValue = "true";

        /// <summary>
        ///     Gets or sets the config key to verify.
        /// </summary>
        public string ConfigKey { get; set; }

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            string value;

            // TryGetInstance is used because the web configuration may not be registered. In that
            // case the null-conditional check falls through to the general configuration.
            var tstWebConfiguration = serviceLocator.TryGetInstance<ITstWebConfiguration>();
            if (tstWebConfiguration?.PluginConfigurations != null && tstWebConfiguration.PluginConfigurations.ContainsKey(ConfigKey))
            {
                // check in the web config first!
                value = tstWebConfiguration.PluginConfigurations[ConfigKey];
            }
            else
            {
                // fallback to "normal" config, as they may contain the same keys.
                var configuration = serviceLocator.GetInstance<IConfiguration>();

                value = configuration.ContainsKey(ConfigKey) ? configuration[ConfigKey] : null;
            }

            // A missing key yields null and so false. "TRUE" gives true, while "1" or "yes" give
            // false.
            return value != null
                   && value.Equals(ActiveConfigValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc cref="System.Object.ToString()" />
        public override string ToString()
        {
            return $"(IsConfigValueTrue => {ConfigKey})";
        }
    }
}
