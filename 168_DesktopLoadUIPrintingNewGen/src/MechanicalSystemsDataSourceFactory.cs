/*
 * Creates a mechanical-system data source for an axis given by id. It takes the axis's load group
 * and load distribution settings from the project and a calculator built for that axis, and passes
 * along the shared services injected once in the constructor. Each call builds a new data source,
 * so every caller gets its own resolved state.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class MechanicalSystemsDataSourceFactory : IMechanicalSystemsDataSourceFactory
    {
        private readonly IProject _project;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>
             _calculateMechanicalSystem;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogging _sizerLogging;

        public MechanicalSystemsDataSourceFactory(
            IProject project,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging)
        {
            _project = project;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _calculateMechanicalSystem = calculateMechanicalSystem;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// The axis is looked up twice with the same id, and a calculator is created for that id on
        /// each call, so the load group, settings and calculator all belong to one axis. The report
        /// provider passes the device's parent group id here.
        /// </summary>
        public IMechanicalSystemDataSource GetMechanicalSystemDataSource(string parentAxisId)
        {
            return new MechanicalSystemsDataSource(
                _project.GetAxis(parentAxisId).GetLoadAdapter().GetLoadGroup(),
                _project.GetAxis(parentAxisId).GetLoadDistributionSettings(),
                _formatHelper,
                _statusCalculationService,
                _calculateMechanicalSystem,
                _mechanicalSystemCalculatorFactory.Create(parentAxisId),
                _sizerLogging);
        }
    }
}
