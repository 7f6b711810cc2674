/*
 * Supplies the Profibus cable data for the connection-block cable base class, reading every list
 * straight from the product data by the connection block's article number. Unlike the power-cable
 * actions, it consults no context-specific mapping and offers no foreign plugs. The model argument
 * goes unused in the cable and accessory lookups. Selection is tested through the
 * communication-cable check.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class ProfibusCables : ConnectionBlockCablesBase
    {
        #region Constructors

        public ProfibusCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Four trigger names: the communication module, the connection block, the Profibus cable
        /// group and the preassembled flag.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionBlockMlfb";
                yield return "ProfibusCableGroup";
                yield return "UsePreassembledCable";
            }
        }

        #endregion

        #region Methods

        protected override IEnumerable<string> GetAccessories(IGraph model, string connectionBlockMlfb, bool? preassembled)
        {
            // The preassembled flag is ignored, so the same accessory group is returned for
            // preassembled and unassembled cables.
            return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "ProfibusAccessory");
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetProfibusCableGroup(model);
        }

        protected override IEnumerable<ForeignArticleData> GetForeignPlugs(string connectionBlockMlfb)
        {
            // An empty iterator: no foreign plug is ever listed for Profibus.
            yield break;
        }

        protected override IEnumerable<string> GetPlugs(string connectionBlockMlfb, IGraph model, bool preAssembled)
        {
            // Plugs are listed only for unassembled cables; a preassembled choice yields an empty
            // list.
            if (preAssembled)
            {
                return Enumerable.Empty<string>();
            }
            else
            {
                return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "ProfibusPlug");
            }
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string connectionBlockMlfb)
        {
            // The third argument picks the preassembled (true) or unassembled (false) variants of
            // the ProfibusCable group.
            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "ProfibusCable", true);
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string connectionBlockMlfb)
        {
            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "ProfibusCable", false);
        }

        protected override bool HasSelection(string mlfb, IGraph model)
        {
            return ServiceWrapper.HasCommunicationCableSelection(mlfb);
        }

        #endregion
    }
}
