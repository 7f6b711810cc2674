/*
 * Supplies the calculated 1L current sum of one module for the override logic in the base class,
 * which stores a user override under the module property ModifiedL1Sum.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal class ModifiedLoadCurrentSum1LViewModel : ModifiedLoadCurrentSumViewModelBase
    {
        public ModifiedLoadCurrentSum1LViewModel(
            IDc24VoltCalculationService calculationService,
            ILocaleAppComponent localeAppComponent,
            ISolutionGraph graph,
            Module module)
            : base(localeAppComponent, calculationService, graph, module, "ModifiedL1Sum")
        {
        }

        public override double Value
        {
            get
            {
                // Uses the first module interface that passes HasDc24VoltType. If no interface
                // matches, the sum is 0.0, which the base class displays as 0.
                var ownNetworkInterface = Module.GetNetworkInterfaces(Graph).FirstOrDefault(HasDc24VoltType);
                if (null != ownNetworkInterface)
                {
                    return CalculationService.GetCurrentConsumption1L(Graph, ownNetworkInterface);
                }

                return 0.0;
            }
        }
    }
}
