/*
 * Supplies the Profibus variant of the communication module cable action. It names the accessory,
 * cable and plug article groups and takes the Profibus cable group from the model. Four lists are
 * extended: preassembled cables, unassembled cables, accessories and plugs. Each returns the base
 * result followed by the MLFBs the context-specific mapping finds under a Profibus key. No MLFB is
 * excluded through IsNotAllowed.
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
    internal class CommunicationModuleProfibusCables : CommunicationModuleCablesBase
    {
        public CommunicationModuleProfibusCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        protected override string AccessoryArticleGroup => "ProfibusAccessory";

        protected override string CableArticleGroup => "ProfibusCable";

        protected override string PlugArticleGroup => "ProfibusPlug";

        /// <summary>
        /// Every MLFB counts as allowed, whatever communication module is chosen.
        /// </summary>
        protected override bool IsNotAllowed(string mlfb, string communicationModuleMlfb)
        {
            return false;
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetProfibusCableGroup(model);
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string readerMlfb, string communicationModuleMlfb)
        {
            // Base cables come first and mapped ones after; duplicates between the two are kept,
            // since Concat does not filter.
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ProfibusCable.Preassembled.Cable");

            return base.GetPreassembledCables(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string readerMlfb, string communicationModuleMlfb)
        {
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ProfibusCable.Unassembled.Cable");

            return base.GetUnassembledCables(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        /// <summary>
        /// Unlike the power-cable action, accessories are extended here too, using the Profibus
        /// accessory mapping key.
        /// </summary>
        protected override IEnumerable<string> GetAccessories(IGraph model, string readerMlfb, string communicationModuleMlfb)
        {
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(
                SolutionGraph,
                model,
                "ProfibusCable.Accessory");

            return base.GetAccessories(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }

        protected override IEnumerable<string> GetPlugs(IGraph model, string readerMlfb, string communicationModuleMlfb)
        {
            // The plug key sits under the unassembled branch, like the unassembled cable key
            // above.
            var additionalPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ProfibusCable.Unassembled.Plug");

            return base.GetPlugs(model, readerMlfb, communicationModuleMlfb).Concat(additionalPlugs);
        }
    }
}
