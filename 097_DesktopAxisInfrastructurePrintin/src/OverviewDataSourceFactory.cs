/*
 * Builds an OverviewDataSource for one axis id by asking each injected area factory for its data
 * source and passing them, together with the shared format helper, status service and logging, to
 * the constructor. The line module source is the exception: it is looked up by the DC link id
 * assigned to the axis, not by the axis id. The factory keeps only its injected references, so
 * every call constructs a new OverviewDataSource.
 */
#nullable disable
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Axis.Infrastructure.Printing
{
    public class OverviewDataSourceFactory : IOverviewDataSourceFactory
    {
        /// <summary>
        /// The project is used only to find the axis object, which supplies the DC link id and is
        /// handed to the data source for its combi checks.
        /// </summary>
        private readonly IProject _project;
        private readonly IAxisDataSourceFactory _axisDataSourceFactory;
        private readonly IMotorDataSourceFactory _motorDataSourceFactory;
        private readonly IConverterDataSourceFactory _converterDataSourceFactory;
        private readonly ILineModuleDataSourceFactory _lineModuleDataSourceFactory;
        private readonly IMechanicalSystemsDataSourceFactory _mechanicalSystemsDataSourceFactory;
        private readonly IMotionProfileDataSourceFactory _motionProfileDataSourceFactory;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly ISizerLogging _sizerLogging;

        public OverviewDataSourceFactory(
            IProject project,
            IAxisDataSourceFactory axisDataSourceFactory,
            IMotorDataSourceFactory motorDataSourceFactory,
            IConverterDataSourceFactory converterDataSourceFactory,
            ILineModuleDataSourceFactory lineModuleDataSourceFactory,
            IMechanicalSystemsDataSourceFactory mechanicalSystemsDataSourceFactory,
            IMotionProfileDataSourceFactory motionProfileDataSourceFactory,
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
            _motionProfileDataSourceFactory = motionProfileDataSourceFactory;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _sizerLogging = sizerLogging;
        }

        public IOverviewDataSource GetOverviewDataSource(string axisId)
        {
            var converterDataSource = _converterDataSourceFactory.GetConverterDataSource(axisId);
            var axis = _project.GetAxis(axisId);
            // The line module source is keyed by the axis's DC link id; OverviewDataSource checks
            // that source for null before treating an axis as a power module.
            var lineModuleId = axis.GetAssignedDcLinkId();
            var lineModuleDataSource = _lineModuleDataSourceFactory.GetLineModuleDataSource(lineModuleId);

            // Arguments follow the constructor's order: axis, format helper, status service, then
            // the axis, motor, converter, line module, mechanical system and motion profile
            // sources, and logging last.
            return new OverviewDataSource(
                axis, _formatHelper, _statusCalculationService,
                _axisDataSourceFactory.GetAxisDataSource(axisId),
                _motorDataSourceFactory.GetMotorDataSource(axisId),
                converterDataSource, lineModuleDataSource,
                _mechanicalSystemsDataSourceFactory.GetMechanicalSystemDataSource(axisId),
                _motionProfileDataSourceFactory.GetMotionProfileDataSource(axisId),
                _sizerLogging
            );
        }
    }
}
