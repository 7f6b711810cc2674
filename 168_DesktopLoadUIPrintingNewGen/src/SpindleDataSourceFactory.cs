/*
 * Builds a spindle data source for a given parent axis. The factory holds the project and the
 * shared services. Each GetSpindleDataSource call reads the axis's load group and load
 * distribution settings from the project and creates a mechanical system calculator for that axis.
 * It hands these, with the shared format, status, calculation and logging services, to a new
 * SpindleDataSource.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.PrintingNewGen;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class SpindleDataSourceFactory : ISpindleDataSourceFactory
    {
        private readonly IProject _project;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        /// <summary>
        /// Shared by every data source this factory creates, unlike the mechanical system
        /// calculator, which is created per axis on each call.
        /// </summary>
        private readonly IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> _calculateMechanicalSystem;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly ISizerLogging _sizerLogging;

        public SpindleDataSourceFactory(IProject project, IFormatHelper formatHelper,
                                        ISizerLogging sizerLogging, 
                                        ISizerStatusCalculationService statusCalculationService,
                                        IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem,
                                        IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory)
        {
            _project = project;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _calculateMechanicalSystem = calculateMechanicalSystem;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// The axis is looked up twice with the same id, once to reach the load group through its
        /// load adapter and once for the distribution settings. A new SpindleDataSource and a new
        /// calculator are built on every call, so nothing is cached between calls.
        /// </summary>
        public ISpindleDataSource GetSpindleDataSource(string parentAxisId)
        {
            return new SpindleDataSource(_project.GetAxis(parentAxisId).GetLoadAdapter().GetLoadGroup(), 
                                         _project.GetAxis(parentAxisId).GetLoadDistributionSettings(), 
                                         _formatHelper, _statusCalculationService, _calculateMechanicalSystem,
                                         _mechanicalSystemCalculatorFactory.Create(parentAxisId),
                                         _sizerLogging);
        }
    }
}
