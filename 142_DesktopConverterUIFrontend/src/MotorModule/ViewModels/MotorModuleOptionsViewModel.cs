/*
 * Specializes ConverterOptionsViewModel for the motor module of an axis. The constructor hands the
 * base class the axis's motor module and three newly built controller strategies, for getting,
 * changing and resetting the configuration. Each strategy uses the axis, configInputBuilderFactory
 * and culture; only the get strategy also receives the change observer. The only
 * motor-module-specific text is the two messages, which are translated through the given
 * globalization service using the base class's _cultureInfo.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Everything except the two translated messages comes from ConverterOptionsViewModel.
    /// </summary>
    public class MotorModuleOptionsViewModel : ConverterOptionsViewModel
    {
		#region Attributes

        private readonly ISizerGlobalization _globalization;

        #endregion

        #region ViewModel Methods

        /// <summary>
        /// Because axis?.GetMotorModule() is null-conditional, a null axis would pass null as the
        /// motor module instead of throwing at this point.
        /// </summary>
        public MotorModuleOptionsViewModel([NotNull] IChangeObserver changeObserver,
            [NotNull] IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            [NotNull] IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            [NotNull] IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            [NotNull] ISizerPluginPopUpService popupService,
            [NotNull] IMotorModuleDataFactory converterDataFactory,
            [NotNull] IConfigHelpDataFactory configurationHelpFactory, [NotNull] CultureInfo culture,
            [NotNull] IAxis axis,
            [NotNull] IConfigInputBuilderFactory configInputBuilderFactory,
            [NotNull] ISizerGlobalization globalization,
            [NotNull] IRepairConfigController repairConfigController,
            [NotNull] ISizerLogger logger)
            : base(
                axis,
                getConfigurationService,
                changeConfigurationService,
                startConfigurationService,
                popupService,
                axis?.GetMotorModule(),
                converterDataFactory,
                new GetConfigurationControllerStrategy(changeObserver, axis, configInputBuilderFactory, culture),
                new ChangeConfigurationControllerStrategy(axis, configInputBuilderFactory, culture),
                new ResetOptionsControllerStrategy(axis, configInputBuilderFactory, culture),
                configurationHelpFactory,
                culture,
                repairConfigController,
                logger)
        {
		    // The globalization service is assigned only after the base constructor has finished.
		    _globalization = globalization;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the translated text for "ID_MotorModule_ConfigurationNotAvailable" in the
        /// culture held by the base class.
        /// </summary>
        protected override string GetNotAvailableMessage()
        {
            return _globalization.GetTranslatedText("ID_MotorModule_ConfigurationNotAvailable", _cultureInfo);
        }

        /// <summary>
        /// Returns the translated text for "ID_NoSelectedMotorModule" in the culture held by the
        /// base class.
        /// </summary>
        protected override string GetNoItemSelectedMessage()
        {
            return _globalization.GetTranslatedText("ID_NoSelectedMotorModule", _cultureInfo);
        }

        #endregion
    }
}
