using System.Threading;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    /// <summary>
    /// One request to the engine.
    /// </summary>
    public interface IInputConfigData
    {
        /// <summary>
        /// Configuration function
        /// </summary>
        ConfigFunction Function { get; }

        /// <summary>
        /// Order numbers of Configured Device
        /// </summary>
        IOrderNumbers OrderNumbers { get; }

        /// <summary>
        /// Context of the configuration
        /// </summary>
        IConfigContext ConfigContext { get; }

        /// <summary>
        /// Helper for translation
        /// </summary>
        ITranslationHelper TranslationHelper { get; }

        /// <summary>
        /// Option, which value is to be set
        /// </summary>
        IOption AffectedOption { get; }

        /// <summary>
        /// Option value, which is to be set
        /// </summary>
        IOptionValue ChangedValue { get; }

        /// <summary>
        /// Cancellation token to cancel GetConfigurationInternal
        /// </summary>
        CancellationToken CancellationToken { get; }

        /// <summary>
        /// Gets the series id from the configuration context, if it is set and numeric
        /// </summary>
        int? GetSeriesId();
    }
}
