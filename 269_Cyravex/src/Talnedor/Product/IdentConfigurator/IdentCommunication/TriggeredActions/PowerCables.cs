/*
 * Provides the communication section's power-cable triggered action, with all its behaviour coming
 * from PowerCablesBase.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    /// <summary>
    /// This class adds no members, so its triggers and Execute are those of PowerCablesBase.
    /// </summary>
    internal class PowerCables : PowerCablesBase
    {
        public PowerCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }
    }
}
