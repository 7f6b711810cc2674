using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Siemens.Sizer.Logging.Interfaces;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// A configurator may keep cached configurations between calls, so it is IDisposable and should
    /// be disposed once it is no longer used.
    /// </summary>
    public interface IConfigurator : IDisposable
    {
        /// <summary>
        /// Add or modifies the ClearMemoryItem of Impl. Configurator.
        ///
        /// This Method can be called to influences how many items can a configurator implementation holds in his memory.
        /// More memory usage lead to faster configurator.
        ///
        /// This allows influences on how many configuration instances a configurator
        /// should save to speed Up configuration calls for different
        /// order numbers. In the worst case, the configurator is recreated if a configuration
        /// call is done for an different order number.
        /// </summary>
        int CacheLimit { get; set; }

        /// <summary>
        /// Configurator logger object.
        /// Configurator implementation should log internal error/warning/info to this logger.
        /// </summary>
        ISizerLogging Logger { get; }

        /// <summary>
        /// Control different feature within the configurator
        /// </summary>
        IDictionary<string, bool> FeatureToggles { get; }

        /// <summary>
        /// Starts a new configuration with the given order number(s) and collects the
        /// article numbers and the main option values for them.
        /// </summary>
        IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the complete configuration for the given main order numbers without making any changes.
        /// Throws an exception if the given order numbers do not represent a valid start set of the option model.
        /// </summary>
        /// <returns>The current configuration</returns>
        IConfiguration GetConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo,
            CancellationToken cancellationToken);

        /// <summary>
        /// Changes the option value of an option in the current configuration for the given order number(s) and returns the
        /// new configuration.
        /// Throws an exception if the given order number(s) do not represent a valid start set of the option model.
        /// </summary>
        /// <returns>The new configuration</returns>
        IConfiguration ChangeConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo,
            IOption affectedOption, IOptionValue changedValue, CancellationToken cancellationToken);

        /// <summary>
        /// More lightweight method then a full getConfiguration / changeConfiguration.
        /// This methods just returns the status coding but not the basic information
        /// e.g. assembly options of the configuration.
        /// </summary>
        IConfigurationStatus GetStatus(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo,
            CancellationToken cancellationToken = default);
    }
}
