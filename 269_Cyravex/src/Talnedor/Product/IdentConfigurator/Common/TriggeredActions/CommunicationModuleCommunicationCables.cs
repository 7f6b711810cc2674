/*
 * Adapts the shared cable-group logic to communication cables. It names the communication cable,
 * plug and accessory article groups, targets the communication cable group and uses CableFilters
 * to exclude preassembled cables. Each of the four article queries returns the base result
 * followed by the MLFBs that the context-specific mapping makes available under a matching
 * NetworkCable key.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Data;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using UserSelectionConfiguratorComposition = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorComposition;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class CommunicationModuleCommunicationCables : CommunicationModuleCablesBase
    {
        public CommunicationModuleCommunicationCables(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        protected override string AccessoryArticleGroup => "CommunicationCableAccessory";

        protected override string CableArticleGroup => "CommunicationCable";

        protected override string PlugArticleGroup => "CommunicationPlug";

        protected override IEnumerable<string> GetAccessories(IGraph model, string? readerMlfb,
            string communicationModuleMlfb)
        {
            // The base result still depends on the reader and module; the mapped MLFBs depend only
            // on the solution graph and the model.
            var baseAccessories = base.GetAccessories(model, readerMlfb, communicationModuleMlfb);
            var contextSpecificAccessories =
                ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model,
                    "NetworkCable.Accessory");
            // Concat appends the mapped MLFBs after the base results and keeps duplicates; the
            // mapped entries are not checked against AccessoryArticleGroup.
            var accessories = baseAccessories.Concat(contextSpecificAccessories);

            return accessories;
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetCommunicationCableGroup(model);
        }

        protected override IEnumerable<string> GetPlugs(IGraph model, string? readerMlfb, string communicationModuleMlfb)
        {
            var basePlugs = base.GetPlugs(model, readerMlfb, communicationModuleMlfb);
            var contextSpecificPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model,
                "NetworkCable.Unassembled.Plug");
            // Mapped plugs are appended unfiltered, after the base plugs.
            var plugs = basePlugs.Concat(contextSpecificPlugs);

            return plugs;
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string? readerMlfb,
            string communicationModuleMlfb)
        {
            var baseCables = base.GetPreassembledCables(model, readerMlfb, communicationModuleMlfb);
            var contextSpecificCables =
                ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model,
                    "NetworkCable.Preassembled.Cable");
            // The mapped cables are appended after the base filtering, so neither the Preassambled
            // check nor IsNotAllowed applies to them; all of them are then passed on to
            // SortCables.
            var cables = baseCables.Concat(contextSpecificCables);

            return cables;
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string? readerMlfb,
            string communicationModuleMlfb)
        {
            var baseCables = base.GetUnassembledCables(model, readerMlfb, communicationModuleMlfb);
            var contextSpecificCables =
                ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model,
                    "NetworkCable.Unassembled.Cable");
            // Mapped unassembled cables likewise skip the Preassambled check that the base results
            // went through.
            var cables = baseCables.Concat(contextSpecificCables);

            return cables;
        }

        protected override bool IsNotAllowed(string mlfb, string communicationModuleMlfb)
        {
            // The base class calls this only for the preassembled list; it passes the product
            // service and both MLFBs to CableFilters.
            return CableFilters.IsNotAllowedAsCommunicationCable(ServiceWrapper.ProductService, mlfb,
                communicationModuleMlfb);
        }
    }
}
