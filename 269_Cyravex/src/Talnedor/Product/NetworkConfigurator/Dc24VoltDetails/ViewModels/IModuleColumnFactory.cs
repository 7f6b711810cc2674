/*
 * Builds one IModuleColumn from a Module, its Device and the ISolutionGraph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal interface IModuleColumnFactory
    {
        IModuleColumn Create(Module module, Device device, ISolutionGraph solutionGraph);
    }
}
