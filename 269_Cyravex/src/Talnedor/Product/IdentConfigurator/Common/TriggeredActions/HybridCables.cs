/*
 * Fills the hybrid-cable group for a connection block, reusing the cable-group logic of its base
 * class with hybrid-specific article groups. Every lookup is keyed on the connection block MLFB,
 * and preassembled and unassembled cables come from one service call that differs only in its
 * flag.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class HybridCables : ConnectionBlockCablesBase
    {
        public HybridCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Unlike the connection-cable actions, it does not watch ConnectionType or
        /// IdentCommunicationDevice, so only module, block, group and preassembled changes refresh
        /// it.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionBlockMlfb";
                yield return "HybridCableGroup";
                yield return "UsePreassembledCable";
            }
        }

        /// <summary>
        /// Accessories depend on the block alone; the model and the preassembled flag are ignored,
        /// so both cable kinds get the same list.
        /// </summary>
        protected override IEnumerable<string> GetAccessories(IGraph model, string connectionBlockMlfb, bool? preassembled)
        {
            return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "HybridCableAccessory");
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetHybridCableGroup(model);
        }

        protected override IEnumerable<ForeignArticleData> GetForeignPlugs(string connectionBlockMlfb)
        {
            // currently, we don't need the foreign plug option
            yield break;
        }

        /// <summary>
        /// A preassembled cable needs no separate plug, so the plug list is empty in that case.
        /// </summary>
        protected override IEnumerable<string> GetPlugs(string connectionBlockMlfb, IGraph model, bool preAssembled)
        {
            if (preAssembled)
            {
                return Enumerable.Empty<string>();
            }
            return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "HybridPlug");
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string connectionBlockMlfb)
        {
            // The true flag selects preassembled hybrid cables; GetUnassembledCables makes the
            // same call with false.
            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "HybridCable", true);
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string connectionBlockMlfb)
        {
            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "HybridCable", false);
        }

        /// <summary>
        /// The choice depends only on the MLFB; the model is not consulted.
        /// </summary>
        protected override bool HasSelection(string mlfb, IGraph model)
        {
            return ServiceWrapper.HasHybridCableSelection(mlfb);
        }
    }
}
