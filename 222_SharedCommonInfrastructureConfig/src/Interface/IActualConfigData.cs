using System.Collections.Generic;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    /// <summary>
    /// Current state of a running configuration, between requests.
    /// </summary>
    public interface IActualConfigData
    {
        /// <summary>
        /// The configuration def object for configuration engine definiton
        /// </summary>
        ConfigEngineDataDef ConfigDef { get; set; }

        /// <summary>
        /// The order numbers of this configuration
        /// </summary>
        IOrderNumbersData OrderNumbers { get; set; }

        /// <summary>
        /// Collection of consequences that are executed when changing an option
        /// </summary>
        IDictionary<string, object> Consequences { get; }

        /// <summary>
        /// Status of the engine
        /// </summary>
        IResultStatus Status { get; set; }

        /// <summary>
        /// Converts the <see cref="IActualConfigData"/> value to a <see cref="IConfiguration"/>
        /// </summary>
        /// <param name="translationHelper">Translation helper to get the current language</param>
        /// <returns>Create a <see cref="IConfiguration"/> instance</returns>
        IConfiguration ConvertToConfiguration(ITranslationHelper translationHelper);

        /// <summary>
        /// Converts the <see cref="IActualConfigData"/> value to a <see cref="IConfigurationStatus"/>
        /// </summary>
        /// <returns>Create a <see cref="IConfigurationStatus"/> instance</returns>
        IConfigurationStatus ConvertToConfigurationStatus();

        /// <summary>
        /// Store non-dependent options in the configuration
        /// </summary>
        /// <param name="optionData">Option data</param>
        void AddOption(IOptionData optionData);

        /// <summary>
        /// Get non-dependent options in the configuration
        /// </summary>
        /// <param name="id">Option id</param>
        /// <returns>Option data</returns>
        IOptionData GetOption(string id);
    }
}
