/*
 * Adapts the shared options view model to a line module. The base class receives the line-module
 * strategies for getting, changing and resetting the configuration. Each strategy is built with
 * the culture current at construction. The overrides answer the base class's checks by casting the
 * line module to IConverterDataChecker, and they supply translated messages for the not-available
 * and no-selection cases.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;

using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_ChangeConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;

using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleOptionsViewModel : BaseOptionsViewModel
    {
        private readonly ISizerGlobalization _globalization;
        private readonly ILineModule _lineModule;


        /// <summary>
        /// The current culture is read once here for all three strategies and the base class, so
        /// they keep that culture for the life of this instance.
        /// </summary>
        public LineModuleOptionsViewModel(
            IChangeObserver changeObserver,
            ILineModule lineModule,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            ISizerPluginPopUpService popupService,
            ISizerGlobalization globalization,
            IConfigHelpDataFactory configurationHelpFactory,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IRepairConfigController repairConfigController,
            ISizerLogger logger
            ) : base(
                getConfigurationService,
                changeConfigurationService,
                startConfigurationService,
                popupService,
                lineModule,
                new GetConfigurationLineModuleControllerStrategy(
                    changeObserver,
                    lineModule,
                    lineModuleConfigInputBuilderFactory,
                    globalization.GetCurrentCulture()
                ),
                new ChangeConfigurationLineModuleControllerStrategy(
                    lineModule,
                    lineModuleConfigInputBuilderFactory,
                    globalization.GetCurrentCulture()
                ),
                new ResetConfigurationLineModuleControllerStrategy(
                    lineModule,
                    lineModuleConfigInputBuilderFactory,
                    globalization.GetCurrentCulture()
                ),
                configurationHelpFactory,
                globalization.GetCurrentCulture(),
                repairConfigController,
                logger
            )
        {
            // The line module is also kept here so that the overrides below can cast it to
            // IConverterDataChecker.
            _lineModule = lineModule;
            _globalization = globalization;
        }

        protected override bool IsBaseTypeSelected()
        {
            // With a null line module the null-conditional yields null and the method returns
            // true. A non-null module that does not implement the interface makes the explicit
            // cast throw.
            return ((IConverterDataChecker)_lineModule)?.IsBaseTypeSelected() ?? true;
        }

        protected override bool IsAvailableInDatabase()
        {
            // Unlike IsBaseTypeSelected, this call has no null fallback.
            return ((IConverterDataChecker)_lineModule).IsAvailableInDatabase();
        }

        protected override string GetNotAvailableMessage()
        {
            // The culture is read at call time here, unlike the culture passed to the strategies
            // during construction.
            return _globalization.GetTranslatedText(
                "ID_LineModule_ConfigurationNotAvailable",
                _globalization.GetCurrentCulture(),
                true);
        }

        protected override string GetNoItemSelectedMessage()
        {
            return _globalization.GetTranslatedText(
                "ID_NoSelectedLineModule",
                _globalization.GetCurrentCulture(),
                true);
        }
    }
}
