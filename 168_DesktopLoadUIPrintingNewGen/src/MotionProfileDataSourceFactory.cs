/*
 * Builds motion profile data sources for one axis at a time. The axis is looked up by id in the
 * injected project, and its motion profile is read through the axis's load adapter and load group.
 * That profile is then combined with the shared format helper, status calculation service and
 * logging, plus an axis-specific helper from the helper factory. The constructor only stores
 * dependencies, so each call depends on the project's state at that moment.
 */
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class MotionProfileDataSourceFactory : IMotionProfileDataSourceFactory
    {
        /// <summary>
        /// These injected services are handed to every data source this factory creates.
        /// </summary>
        private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IProject _project;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly IMotionProfileDataSourceHelperFactory _motionProfileDataSourceHelperFactory;
        private readonly Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper _formatHelper;
        private readonly ISizerLogging _sizerLogging;
        public MotionProfileDataSourceFactory(Shared.Project.Infrastructure.Adapter.Interfaces.IProject project, IMotionProfileDataSourceHelperFactory motionProfileDataSourceHelperFactory, Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging)
        {
            _project = project;
            _motionProfileDataSourceHelperFactory = motionProfileDataSourceHelperFactory;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// Only the load group step is null-conditional, so an axis without a load group gives a
        /// data source with a null motion profile.
        /// </summary>
        public IMotionProfileDataSource GetMotionProfileDataSource(string parentAxisId)
        {
            // The axis is fetched twice by the same id, and the helper factory is called on every
            // request with that id.
            return new MotionProfileDataSource(_project.GetAxis(parentAxisId),
                _project.GetAxis(parentAxisId).GetLoadAdapter().GetLoadGroup()?.GetMotionProfile(), _formatHelper, _statusCalculationService,
                _motionProfileDataSourceHelperFactory.Create(parentAxisId), _sizerLogging);
        }
    }
}
