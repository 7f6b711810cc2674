/*
 * Supplies the power-cable variant of the communication module cable action. It names the
 * accessory, cable and plug article groups and picks the power cable group from the model. It then
 * extends the base lists of plugs, preassembled cables and unassembled cables with MLFBs from the
 * context-specific mapping. Accessories come from the base unchanged, and IsNotAllowed rejects no
 * MLFB.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class CommunicationModulePowerCables : CommunicationModuleCablesBase
    {
        public CommunicationModulePowerCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph, Device currentDevice)
                : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        protected override string AccessoryArticleGroup => "PowerCableAccessory";

        protected override string CableArticleGroup => "PowerCable";

        protected override string PlugArticleGroup => "PowerPlug";

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetPowerCableGroup(model);
        }

        protected override IEnumerable<string> GetPlugs(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            // Mapping results are appended after the base plugs, so base entries keep their order;
            // Concat does not remove an MLFB that appears in both lists.
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Unassembled.Plug");

            return base.GetPlugs(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            // Same pattern as the plug list, using the mapping key for preassembled power cables.
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Preassembled.Cable");

            return base.GetPreassembledCables(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            // Unassembled cables use a mapping key separate from the unassembled plugs above.
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Unassembled.Cable");

            return base.GetUnassembledCables(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        /// <summary>
        /// Every MLFB is reported as allowed, whatever the module MLFB is.
        /// </summary>
        protected override bool IsNotAllowed(string mlfb, string communicationModuleMlfb)
        {
            return false;
        }
    }
}
