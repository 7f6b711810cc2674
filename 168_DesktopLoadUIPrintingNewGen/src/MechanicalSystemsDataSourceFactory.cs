using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Desktop.Load.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Shared.Common.ApplicationServices.Commons;
using Siemens.Sizer.Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Siemens.Sizer.Shared.Load.DomainServices.Interfaces;
using Siemens.Sizer.Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.PrintingNewGen
{
    /// <summary>
    /// Builds one data source per axis, with a fresh calculator for that axis.
    /// </summary>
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
        /// parentAxisId must name an existing axis in the project; the axis is looked up twice,
        /// once for the load group and once for the distribution settings.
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
