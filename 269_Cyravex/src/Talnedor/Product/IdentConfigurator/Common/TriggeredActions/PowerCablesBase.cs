/*
 * Supplies the power-cable data that the connection-block cable base class asks for: accessories,
 * plugs, foreign plugs and cables, preassembled and unassembled cables, and the cable group they
 * belong to. Most lists join articles tied to the connection block's article number in the product
 * data with article numbers from the context-specific mapping. Each mapping lookup uses its own
 * key for the cable kind. The foreign entries come only when the connection block belongs to the
 * Uses4PinPowerPlug group. It also fixes the trigger names and the selection test used for power
 * cables.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class PowerCablesBase : ConnectionBlockCablesBase
    {
        #region Constructors

        protected PowerCablesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ten option names, wider than the Profibus list. Besides the module, block, group and
        /// preassembled flag, it also names the camera page, both code reader article numbers and
        /// the three connection choices.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionBlockMlfb";
                yield return "PowerCableGroup";
                yield return "UsePreassembledCable";
                yield return "CameraAndLensPage";
                yield return "CodeReaderMlfb";
                yield return "MobileCodeReaderMlfb";
                yield return "ConnectionType";
                yield return "NonModuleConnection";
                yield return "ReaderCommunicationType";
            }
        }

        #endregion

        #region Methods

        protected override IEnumerable<string> GetAccessories(IGraph model, string connectionBlockMlfb, bool? preassembled)
        {
            var contextSpecificMapping = ServiceWrapper.ContextSpecificMapping;

            IEnumerable<string> mappedAccessories;

            // Only true selects the preassembled mapping key; false and null both fall through to
            // the unassembled key.
            if (preassembled == true)
            {
                mappedAccessories = contextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Preassembled.Accessory");
            }
            else
            {
                mappedAccessories = contextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Unassembled.Accessory");
            }

            // Concat keeps duplicates, so an article found both in the group list and in the
            // mapping appears twice in the result.
            return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "PowerCableAccessory").Concat(mappedAccessories);
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetPowerCableGroup(model);
        }

        protected override IEnumerable<ForeignArticleData> GetForeignPlugs(string connectionBlockMlfb)
        {
            // Without membership in this group the iterator yields nothing, so no foreign plug is
            // offered.
            if (ServiceWrapper.IsMemberOfArticleGroup(connectionBlockMlfb, "Uses4PinPowerPlug"))
            {
                yield return CommonConstants.ForeignArticleDatas.PowerPlug4Pin;
            }
        }

        protected override IEnumerable<ForeignArticleData> GetForeignPreassembledCables(string connectionBlockMlfb)
        {
            if (ServiceWrapper.IsMemberOfArticleGroup(connectionBlockMlfb, "Uses4PinPowerPlug"))
            {
                yield return CommonConstants.ForeignArticleDatas.PreassembledPowerCable;
            }
        }

        protected override IEnumerable<string> GetPlugs(string connectionBlockMlfb, IGraph model, bool preAssembled)
        {
            // With a preassembled cable no plug is listed, and the empty result returns before any
            // lookup.
            if (preAssembled)
            {
                return Enumerable.Empty<string>();
            }
            else
            {
                var mappedPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Unassembled.Plug");

                return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "PowerPlug").Concat(mappedPlugs);
            }
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string connectionBlockMlfb)
        {
            var mappedPreassembledCables = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Preassembled.Cable");

            // The true flag to GetCablesForArticle and the Preassembled.Cable key pick the
            // preassembled variants. GetUnassembledCables below mirrors this with false and the
            // Unassembled.Cable key.
            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "PowerCable", true).Concat(mappedPreassembledCables);
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string connectionBlockMlfb)
        {
            var mappedCables = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "PowerCable.Unassembled.Cable");

            return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "PowerCable", false).Concat(mappedCables);
        }

        protected override bool HasSelection(string mlfb, IGraph model)
        {
            // The model argument is unused; the answer depends only on the article number.
            return ServiceWrapper.HasPowerCableSelection(mlfb);
        }

        #endregion
    }
}
