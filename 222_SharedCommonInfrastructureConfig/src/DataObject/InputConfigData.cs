using System.Globalization;
using System.Threading;
using Shared.Common.Infrastructure.ConfigurationEngine.Classes;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    /// <summary>
    /// DataObject for configuration data entered by user
    /// </summary>
    internal class InputConfigData : IInputConfigData
    {
        /// <summary>
        /// Configuration function
        /// </summary>
        public ConfigFunction Function { get; }

        /// <summary>
        /// Order numbers of Configured Device
        /// </summary>
        public IOrderNumbers OrderNumbers { get; }

        /// <summary>
        /// Context of the configuration
        /// </summary>
        public IConfigContext ConfigContext { get; }

        /// <summary>
        /// Helper for translation
        /// </summary>
        public ITranslationHelper TranslationHelper { get; }

        /// <summary>
        /// Option, which value is to be set
        /// </summary>
        public IOption AffectedOption { get; }

        /// <summary>
        /// Option value, which is to be set
        /// </summary>
        public IOptionValue ChangedValue { get; }

        /// <summary>
        /// Cancellation token to cancel GetConfigurationInternal
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// DataObject for configuration data entered by user
        /// </summary>
        /// <param name="function"><see cref="ConfigFunction"/></param>
        /// <param name="orderNumbers"><see cref="IOrderNumbers"/></param>
        /// <param name="configContext"><see cref="IConfigContext"/></param>
        /// <param name="cultureInfo"><see cref="CultureInfo"/></param>
        /// <param name="affectedOption"><see cref="IOption"/></param>
        /// <param name="changedValue"><see cref="IOptionValue"/></param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        public InputConfigData(ConfigFunction function, IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, IOption affectedOption = null, IOptionValue changedValue = null, CancellationToken cancellationToken = default)
        {
            OrderNumbers = orderNumbers;
            ConfigContext = configContext;
            // The culture is bound here, once; every text later produced through this input is
            // translated into it.
            TranslationHelper = new TranslationHelper(cultureInfo);
            AffectedOption = affectedOption;
            ChangedValue = changedValue;
            CancellationToken = cancellationToken;

            // Function is only stored; what Start, Get or Change do with this input is decided by
            // the caller.
            Function = function;
        }

        /// <summary>
        /// Gets the series id from the configuration context, if it is set and numeric
        /// </summary>
        public int? GetSeriesId()
        {
            // A missing key, a null entry and a non-numeric entry all end in null, so callers
            // cannot tell them apart.
            if (ConfigContext.ContextDictionary.TryGetValue(ConfigContextList.SeriesID, out var seriesId))
            {
                // The stored value is an object of any type; its string form is parsed, so both 7
                // and "7" give 7.
                if (int.TryParse(seriesId?.ToString(), out var id))
                {
                    return id;
                }
            }

            return null;
        }
    }
}
