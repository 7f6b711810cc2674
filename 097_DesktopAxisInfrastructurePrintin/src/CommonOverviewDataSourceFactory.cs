// Written for this build (no file held it): the factory of the common overview data source that 190 registers and 192's CommonOverviewReportProvider resolves.
#nullable disable
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Printing
{
    /// <summary>
    /// Builds the common overview data source of the whole project from the per-axis data source factories.
    /// </summary>
    public class CommonOverviewDataSourceFactory : ICommonOverviewDataSourceFactory
    {
        /// <summary>
        /// These are held only so they can be passed unchanged to each new data source.
        /// </summary>
        private readonly IProject _project;
        private readonly IAxisDataSourceFactory _axisDataSourceFactory;
        private readonly IMotorDataSourceFactory _motorDataSourceFactory;
        private readonly IConverterDataSourceFactory _converterDataSourceFactory;
        private readonly ILineModuleDataSourceFactory _lineModuleDataSourceFactory;
        private readonly IMechanicalSystemsDataSourceFactory _mechanicalSystemsDataSourceFactory;
        private readonly IControlElectronicsDataSourceFactory _controlElectronicsDataSourceFactory;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly ISizerLogging _sizerLogging;

        /// <summary>
        /// Only stores the dependencies; nothing is resolved or read here.
        /// </summary>
        public CommonOverviewDataSourceFactory(
            IProject project,
            IAxisDataSourceFactory axisDataSourceFactory,
            IMotorDataSourceFactory motorDataSourceFactory,
            IConverterDataSourceFactory converterDataSourceFactory,
            ILineModuleDataSourceFactory lineModuleDataSourceFactory,
            IMechanicalSystemsDataSourceFactory mechanicalSystemsDataSourceFactory,
            IControlElectronicsDataSourceFactory controlElectronicsDataSourceFactory,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            ISizerLogging sizerLogging)
        {
            _project = project;
            _axisDataSourceFactory = axisDataSourceFactory;
            _motorDataSourceFactory = motorDataSourceFactory;
            _converterDataSourceFactory = converterDataSourceFactory;
            _lineModuleDataSourceFactory = lineModuleDataSourceFactory;
            _mechanicalSystemsDataSourceFactory = mechanicalSystemsDataSourceFactory;
            _controlElectronicsDataSourceFactory = controlElectronicsDataSourceFactory;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// Returns a new data source on every call, with the same project and factories. The
        /// project is read only when GetAllAxisData runs, so a source made earlier still sees later
        /// changes to the project.
        /// </summary>
        public ICommonOverviewDataSource GetCommonOverviewDataSource()
        {
            return new CommonOverviewDataSource(_project, _axisDataSourceFactory, _motorDataSourceFactory, _converterDataSourceFactory,
                _lineModuleDataSourceFactory, _mechanicalSystemsDataSourceFactory, _controlElectronicsDataSourceFactory,
                _formatHelper, _statusCalculationService, _sizerLogging);
        }
    }
}
