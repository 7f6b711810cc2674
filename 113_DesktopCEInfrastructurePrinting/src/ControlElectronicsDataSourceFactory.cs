/*
 * Creates ControlElectronicsDataSource instances from services injected once into the factory.
 * Each call returns a new data source, and all of them share the same project, configurator,
 * format helper, status service, logging and control unit config factory.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.CE.Infrastructure.Printing
{
    public class ControlElectronicsDataSourceFactory : IControlElectronicsDataSourceFactory
    {
        private readonly IProject _project;

        private readonly IFormatHelper _formatHelper;

        private readonly ISizerStatusCalculationService _statusCalculationService;

        private readonly ISizerLogging _sizerLogging;
        private readonly IConfigurator _configurator;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;

        /// <summary>
        /// The services are only stored here; nothing is resolved or checked until a data source
        /// uses them.
        /// </summary>
        public ControlElectronicsDataSourceFactory( IProject project, IConfigurator configurator,
            IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService,
            ISizerLogging sizerLogging, IControlUnitConfigFactory controlUnitConfigFactory)
        {
            _project = project;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _sizerLogging = sizerLogging;
            _configurator = configurator;
            _controlUnitConfigFactory = controlUnitConfigFactory;
        }

        /// <summary>
        /// Returns a fresh instance on every call. The arguments follow the data source
        /// constructor's order, with the configurator second, not the order of the fields above.
        /// </summary>
        public IControlElectronicsDataSource GetControlElectronicsDataSource()
        {
            return new ControlElectronicsDataSource(_project,_configurator, _formatHelper, _statusCalculationService, _sizerLogging, _controlUnitConfigFactory);
        }
    }
}
