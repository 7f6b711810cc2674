/*
 * Adjusts the communication cable step of the code reader configurator. On each run, Execute first
 * sets or clears the cable group's plug tooltip from the selected reader and connection type, then
 * hands over to the shared base logic. The overrides change that base logic for readers that
 * SpecialReaders marks: no communication module, no connection block, and the connection block
 * article taken from the stationary reader option. A cable selection also counts as present when
 * the context mapping offers any unassembled or preassembled network cable.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class CommunicationCables : CommunicationCablesBase
    {
        /// <summary>
        /// Built once in the constructor from the same ServiceWrapper and asked on every override
        /// whether the special reader path applies to the current model.
        /// </summary>
        private readonly SpecialReaders _specialReaders;

        public CommunicationCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice)
           : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
            _specialReaders = new SpecialReaders(serviceWrapper);
        }

        /// <summary>
        /// The tooltip is written before base.Execute runs, so it already matches the current
        /// reader and connection type when the base logic works on the cable group.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorComposition cableGroup = GetCableGroup(model);
            string readerMlfb = GetReaderMlfb(model);
            string nonModuleConnectionType = GetConnectionType(model);
            UpdatePlugTooltip(model, cableGroup, readerMlfb, nonModuleConnectionType);

            base.Execute(model, changedOptions);
        }

        private string GetReaderMlfb(IGraph model)
        {
            return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
        }

        protected override string GetConnectionBlockMlfb(IGraph model)
        {
            // For special readers the connection block article is the stationary reader option's
            // own value, not the one the base class derives.
            if (_specialReaders.UseSpecialReaderLogic(model))
            {
                return CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model).Value;
            }

            return base.GetConnectionBlockMlfb(model);
        }

        private string GetConnectionType(IGraph model)
        {
            return CommonStructureHelper.GetSelectedNonModuleConnectionType(model);
        }

        protected override bool HasSelection(string mlfb, IGraph model)
        {
            // If the base check already finds a selection, the extra context mapping lookups are
            // skipped.
            if (base.HasSelection(mlfb, model))
            {
                return true;
            }
            IEnumerable<string> directCables = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph ,model, "NetworkCable.Unassembled.Cable");
            IEnumerable<string> preAssembledcables = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "NetworkCable.Preassembled.Cable");
            // Either cable list being non-empty is enough; both lists are fetched even when the
            // first already has entries.
            return preAssembledcables.Any() || directCables.Any() ;
        }

        protected override bool NeedsCommunicationModule(IGraph model)
        {
            // Special readers always skip the communication module, whatever the base rule would
            // decide.
            if (_specialReaders.UseSpecialReaderLogic(model))
            {
                return false;
            }
            return base.NeedsCommunicationModule(model);
        }

        protected override bool NeedsConnectionBlock(IGraph model)
        {
            // Special readers likewise need no connection block; the base rule applies only to
            // other readers.
            if (_specialReaders.UseSpecialReaderLogic(model))
            {
                return false;
            }
            return base.NeedsConnectionBlock(model);
        }

        private void UpdatePlugTooltip(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string nonModuleConnectionType)
        {
            UserSelectionConfiguratorOptionalString plugToolTip = UserSelectionStructureHelper.GetChildString(model, cableGroup, "PlugToolTip");

            // Both conditions must hold: the reader belongs to the ReaderMv500 article group and
            // the non-module connection is DirectOrSwitch.
            if (ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderMv500") &&
                nonModuleConnectionType == "RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch")
            {
                plugToolTip.Value = "RfidConfigurator.CableGroup.PlugToolTipMV500";
            }
            else
            {
                // Clearing in every other case stops a tooltip set by an earlier run from staying
                // after the reader or connection type changes.
                plugToolTip.ClearValue();
            }
        }
    }
}
