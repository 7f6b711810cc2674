/*
 * Refreshes a cable group's plug, cable and accessory lists from the selected connection block or
 * reader identifier, leaving the actual article lookups to subclasses through the abstract
 * members. Execute and UpdateCableGroup each read the group and its options, clear every list with
 * HideAllListsOfCableGroup, set the group's visibility, then refill either the preassembled or the
 * unassembled lists according to the use-preassembled-cable option. Both paths end with
 * UpdateNoCablesInformation. Virtual hooks let subclasses choose the identifier source, drop the
 * communication-module or connection-block requirements, and supply foreign preassembled cables.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    /// <summary>
    /// Derived classes supply lookups keyed by an identifier string; the same lookup methods serve
    /// both filling the lists and the HasPreassembled and HasUnassembled existence checks.
    /// </summary>
    internal abstract class ConnectionBlockCablesBase : UpdateCableGroupBase
    {
        #region Abstracts

        protected abstract bool HasSelection(string mlfb, IGraph model);
        protected abstract IEnumerable<string> GetAccessories(IGraph model, string connectionBlockMlfb, bool? preassembled);
        protected abstract UserSelectionConfiguratorComposition GetCableGroup(IGraph model);
        protected abstract IEnumerable<ForeignArticleData> GetForeignPlugs(string connectionBlockMlfb);
        protected abstract IEnumerable<string> GetPlugs(string connectionBlockMlfb, IGraph model, bool preAssembled);
        protected abstract IEnumerable<string> GetPreassembledCables(IGraph model, string connectionBlockMlfb);
        protected abstract IEnumerable<string> GetUnassembledCables(IGraph model, string connectionBlockMlfb);

        #endregion

        protected ConnectionBlockCablesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        { }

        #region UpdateCableGroupBase

        /// <summary>
        /// The branches are checked in order. With both hooks at their default of true, a missing
        /// communication module hides the group first; otherwise a visible but empty
        /// connection-block option hides it. A hidden connection-block option matches no branch, so
        /// the group keeps its previous state and only the no-cables information is refreshed.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var cableGroup = GetCableGroup(model);
            var preassembledCableOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);
            var communicationModuleOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            var connectionBlockOption = CommonStructureHelper.GetConnectionBlockMlfbOption(model);

            if (NeedsCommunicationModule(model) && !(communicationModuleOption.Visible && communicationModuleOption.HasValue))
            {
                HideAllListsOfCableGroup(model, cableGroup);
                cableGroup.Visible = false;
            }
            else if (NeedsConnectionBlock(model) && connectionBlockOption.Visible && !connectionBlockOption.HasValue)
            {
                HideAllListsOfCableGroup(model, cableGroup);
                cableGroup.Visible = false;
            }
            else if (!NeedsConnectionBlock(model) || connectionBlockOption.Visible)
            {
                var mlfb = GetConnectionBlockMlfb(model);
                // Lists are cleared before refilling so entries from an earlier identifier do not
                // remain.
                HideAllListsOfCableGroup(model, cableGroup);
                cableGroup.Visible = HasSelection(mlfb, model);
                // If the group is visible but the preassembled option has no value yet, every list
                // stays hidden and only the group itself shows. This checks only HasValue, not
                // Visible.
                if (cableGroup.Visible && preassembledCableOption.HasValue)
                {
                    if (preassembledCableOption.Value)
                    {
                        ShowPreassembledCables(model, cableGroup, mlfb);
                    }
                    else
                    {
                        ShowUnassembledCables(model, cableGroup, mlfb);
                    }
                }
            }

            UpdateNoCablesInformation(model, cableGroup);
        }

        /// <summary>
        /// Default source of the identifier passed to every lookup; override to take it from
        /// another option, such as a reader.
        /// </summary>
        protected virtual string GetConnectionBlockMlfb(IGraph model)
        {
            return CommonStructureHelper.GetConnectionBlockMlfbOption(model).Value;
        }

        /// <summary>
        /// Empty by default, so the foreign preassembled list is refreshed with no entries unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual IEnumerable<ForeignArticleData> GetForeignPreassembledCables(string connectionBlockMlfb)
        {
            yield break;
        }

        protected virtual bool NeedsCommunicationModule(IGraph model)
        {
            return true;
        }

        protected virtual bool NeedsConnectionBlock(IGraph model)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Order is plugs, then cables, then accessories; the unassembled variant uses the same
        /// order but has no foreign-cable step.
        /// </summary>
        protected void ShowPreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb)
        {
            UpdatePlugs(model, cableGroup, connectionBlockMlfb, preAssembled: true);
            UpdatePreassembledCables(model, cableGroup, connectionBlockMlfb);
            UpdateAccessories(model, cableGroup, connectionBlockMlfb);
        }

        protected void ShowUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb)
        {
            UpdatePlugs(model, cableGroup, connectionBlockMlfb, preAssembled: false);
            UpdateUnassembledCables(model, cableGroup, connectionBlockMlfb);
            UpdateAccessories(model, cableGroup, connectionBlockMlfb);
        }

        #region Accessories

        private void UpdateAccessories(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb)
        {
            var orderedAccessories                = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup);
            // The preassembled flag is read again from the option and is null when the option is
            // hidden or empty, so the subclass can return accessories for both kinds. When reached
            // from Execute with a hidden option that still has a value, this passes null.
            var foundAccessories = GetAccessories(model, connectionBlockMlfb, UsePreassambledCables(model));
            UpdateOrderedArticleList(model, orderedAccessories, foundAccessories);
        }

        #endregion

        #region CableGroup

        /// <summary>
        /// Unlike Execute, the group's visibility comes from whether any preassembled or
        /// unassembled articles exist for the identifier, independent of the option. A list is
        /// filled only when the option is visible and has a value.
        /// </summary>
        protected void UpdateCableGroup(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, bool show)
        {
            if (show)
            {
                HideAllListsOfCableGroup(model, cableGroup);
                var hasPreassembled = HasPreassembled(model, readerMlfb);
                var hasUnassembled = HasUnassembled(model, readerMlfb);

                var preassembledOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);
                if (preassembledOption.IsVisibleAndHasValue() && preassembledOption.Value)
                {
                    ShowPreassembledCables(model, cableGroup, readerMlfb);
                }

                if (preassembledOption.IsVisibleAndHasValue() && !preassembledOption.Value)
                {
                    ShowUnassembledCables(model, cableGroup, readerMlfb);
                }

                // Example: with no preassembled articles but one unassembled plug, the group is
                // shown even if the option currently selects preassembled.
                cableGroup.Visible = hasPreassembled || hasUnassembled;
            }
            else
            {
                HideAllListsOfCableGroup(model, cableGroup);
                cableGroup.Visible = false;
            }

            UpdateNoCablesInformation(model, cableGroup);
        }

        #endregion

        #region Plugs

        /// <summary>
        /// Standard plugs go to an ordered list and foreign plugs to a separate foreign list; both
        /// are refreshed on every call.
        /// </summary>
        private void UpdatePlugs(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb, bool preAssembled)
        {
            var standardPlugList = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);
            var foundPlugMlfbs = GetPlugs(connectionBlockMlfb, model, preAssembled);
            UpdateOrderedArticleList(model, standardPlugList, foundPlugMlfbs);
            var foreignPlugList = CommonStructureHelper.GetForeignPlugList(model, cableGroup);
            var foundForeignPlugMlfbs = GetForeignPlugs(connectionBlockMlfb);
            UpdateForeignArticleList(model, foreignPlugList, foundForeignPlugMlfbs);
        }

        #endregion

        #region PreassembledCables

        private void UpdatePreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb)
        {
            var preassembledCablesOption = CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup);
            var foundPreassembledCables = GetPreassembledCables(model, connectionBlockMlfb);
            // Preassembled cables are written into a single option via UpdateArticleList rather
            // than an ordered list.
            UpdateArticleList(preassembledCablesOption, foundPreassembledCables);
            var foreignPreassembledCablesList = CommonStructureHelper.GetForeignPreassembledCableList(model, cableGroup);
            var foundForeignPreassembledCables = GetForeignPreassembledCables(connectionBlockMlfb);
            UpdateForeignArticleList(model, foreignPreassembledCablesList, foundForeignPreassembledCables);
        }

        #endregion

        #region UnassembledCables

        private void UpdateUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string connectionBlockMlfb)
        {
            // Unassembled cables have no foreign counterpart, so only the one option is updated.
            var userSelectionConfiguratorOptionalString = CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup);
            var foundUnassembledCables = GetUnassembledCables(model, connectionBlockMlfb);
            UpdateArticleList(userSelectionConfiguratorOptionalString, foundUnassembledCables);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Returns true or false only when the option is visible and has a value, and null
        /// otherwise.
        /// </summary>
        private bool? UsePreassambledCables(IGraph model)
        {
            var cableGroup = GetCableGroup(model);
            var preassembledCableOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);

            if (!preassembledCableOption.Visible || !preassembledCableOption.HasValue)
            {
                return null;
            }

            return preassembledCableOption.Value;
        }

        /// <summary>
        /// Foreign plugs are not considered here. Any stops at the first element, so the cable and
        /// accessory sequences are only enumerated when the earlier ones are empty.
        /// </summary>
        protected bool HasPreassembled(IGraph model, string mlfb)
        {
            var plugs = GetPlugs(mlfb, model, preAssembled: true);
            var cable = GetPreassembledCables(model, mlfb);
            var accessories = GetAccessories(model, mlfb, preassembled: true);
            
            return plugs.Concat(cable).Concat(accessories).Any();
        }

        /// <summary>
        /// Mirrors HasPreassembled with the unassembled flag and cable lookup.
        /// </summary>
        protected bool HasUnassembled(IGraph model, string mlfb)
        {
            var plugs = GetPlugs(mlfb, model, preAssembled: false);
            var cable = GetUnassembledCables(model, mlfb);
            var accessories = GetAccessories(model, mlfb, preassembled: false);
            
            return plugs.Concat(cable).Concat(accessories).Any();
        }

        protected bool IsRf600(UserSelectionConfiguratorOptionalString readerMlfbOption)
        {
            return IsMemberOfArticleGroup(readerMlfbOption, "ReaderRf600");
        }

        protected bool IsRf300(UserSelectionConfiguratorOptionalString readerMlfbOption)
        {
            return IsMemberOfArticleGroup(readerMlfbOption, "ReaderRf300");
        }

        /// <summary>
        /// A hidden or empty option gives false without querying the service.
        /// </summary>
        private bool IsMemberOfArticleGroup(UserSelectionConfiguratorOptionalString readerMlfbOption, string articleGroup)
        {
            if (!readerMlfbOption.IsVisibleAndHasValue())
            {
                return false;
            }

            return ServiceWrapper.IsMemberOfArticleGroup(readerMlfbOption.Value, articleGroup);
        }

        /// <summary>
        /// Requires an exact, case-sensitive match with the fixed key; a hidden or empty option
        /// gives false.
        /// </summary>
        protected bool IsNonIoLinkConnectionType(UserSelectionConfiguratorOptionalString connectionType)
        {
            return connectionType.IsVisibleAndHasValue() && connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule";
        }

        #endregion

    }
}
