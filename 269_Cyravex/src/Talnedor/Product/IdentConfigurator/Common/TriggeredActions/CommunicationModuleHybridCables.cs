/*
 * Adapts the shared cable-group logic to hybrid cables. It supplies the hybrid accessory, plug and
 * cable article groups and the hybrid cable group. It keeps the base article queries unchanged,
 * with no context-specific additions and no exclusions.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using UserSelectionConfiguratorComposition = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorComposition;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class CommunicationModuleHybridCables : CommunicationModuleCablesBase
    {
        public CommunicationModuleHybridCables(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        protected override string AccessoryArticleGroup => "HybridCableAccessory";

        protected override string PlugArticleGroup => "HybridPlug";

        protected override string CableArticleGroup => "HybridCable";

        protected override bool IsNotAllowed(string mlfb, string communicationModuleMlfb)
        {
            // Returning false keeps every preassembled hybrid cable that the base query finds.
            return false;
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            // Execute shows, hides and fills this hybrid group through the base class.
            return CommonStructureHelper.GetHybridCableGroup(model);
        }
    }
}
