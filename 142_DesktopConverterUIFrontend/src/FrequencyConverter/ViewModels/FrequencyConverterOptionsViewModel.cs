/*
 * Sets up the options page of the frequency converter by giving the shared converter options base
 * three strategies, for reading, changing and resetting the configuration. Each strategy is built
 * from the axis, the culture and the config input builder factory, and only the reading strategy
 * also gets the change observer. The base also receives the three configuration services, the
 * popup service, the repair controller and the logger. This class adds only the two localized
 * messages the base asks for when no configuration is available or no converter is selected.
 */
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System.Globalization;
using IConfigInputBuilderFactory = Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    public class FrequencyConverterOptionsViewModel : ConverterOptionsViewModel
    {
        private ISizerGlobalization _globalization;

        /// <summary>
        /// The converter is read with axis?.GetFrequencyConverter(), so a null axis passes a null
        /// converter to the base instead of throwing here, though the strategies are still built
        /// with that same axis.
        /// </summary>
        public FrequencyConverterOptionsViewModel(IChangeObserver changeObserver, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            ISizerPluginPopUpService popupService, IConverterDataFactory converterDataFactory, CultureInfo culture, IAxis axis, ISizerGlobalization globalization,
            IConfigHelpDataFactory configurationHelpFactory, IConfigInputBuilderFactory configInputBuilderFactory,
            IRepairConfigController repairConfigController, ISizerLogger logger)
            : base(axis, getConfigurationService, changeConfigurationService, startConfigurationService, popupService, axis?.GetFrequencyConverter(), converterDataFactory, new GetConfigurationControllerStrategy(changeObserver, axis, culture, configInputBuilderFactory),
                  new ChangeConfigurationControllerStrategy(axis, culture, configInputBuilderFactory), new ResetOptionsControllerStrategy(axis, culture, configInputBuilderFactory), configurationHelpFactory, culture, repairConfigController, logger)
        {
            // Kept only for the two message overrides below; the base class is not given this
            // globalization object.
            _globalization = globalization;
        }

        #region Protected methods

        /// <summary>
        /// Gets local Not Available Message
        /// </summary>
        protected override string GetNotAvailableMessage()
        {
            // Translated with the culture the base class holds in _cultureInfo, using a text id
            // specific to the frequency converter.
            return _globalization.GetTranslatedText("ID_FrequencyConverter_ConfigurationNotAvailable",
                                                    _cultureInfo,
                                                    true);
        }

        /// <summary>
        /// Gets Local NoItem Selected Message
        /// </summary>
        protected override string GetNoItemSelectedMessage()
        {
            return _globalization.GetTranslatedText("ID_NoFreqConvSelected",
                                                    _cultureInfo,
                                                    true);
        }

        #endregion
    }
}
