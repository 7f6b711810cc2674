/*
 * Runs when the communication module MLFB or either reader MLFB changes. It pairs each count-style
 * integer option with the MLFB option it depends on and passes every pair to the inherited
 * UpdateCountOption. The communication module MLFB governs three counts: the module count, the
 * readers per module and the modules per backplane bus. Each reader MLFB governs only its own
 * reader count. The five calls run in a fixed order within one Execute.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class SetDefaultNumericValues : SetDefaultNumericValuesBase
    {
        public SetDefaultNumericValues(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device? currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Only these three keys trigger this action; unlike its sibling actions, it does not
        /// include the base class triggers.
        /// </summary>
        public override IEnumerable<string?> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "CodeReaderMlfb";
                yield return "MobileCodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            // The module MLFB option is read once here and reused for the last two
            // UpdateCountOption calls, so all three module-dependent counts see the same option
            // object.
            UserSelectionConfiguratorOptionalString communicationModuleMlfb = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            UserSelectionConfiguratorOptionalInt communicationModuleCount = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            UpdateCountOption(communicationModuleMlfb, communicationModuleCount);

            UserSelectionConfiguratorOptionalString stationaryReaderMlfb = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalInt stationaryReaderCount = CodeReaderStructureHelper.GetStationaryReaderCountOption(model);
            UpdateCountOption(stationaryReaderMlfb, stationaryReaderCount);

            UserSelectionConfiguratorOptionalString mobileReaderMlfb = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalInt mobileReaderCount = CodeReaderStructureHelper.GetMobileReaderCountOption(model);
            UpdateCountOption(mobileReaderMlfb, mobileReaderCount);

            // Readers per module is tied to the module MLFB, not to a reader MLFB. A change to a
            // reader alone still re-evaluates it against the currently selected module.
            UserSelectionConfiguratorOptionalInt readerCountPerCommunicationModule = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(model);
            UpdateCountOption(communicationModuleMlfb, readerCountPerCommunicationModule);

            UserSelectionConfiguratorOptionalInt communicationModuleCountPerBackplaneBus = CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(model);
            UpdateCountOption(communicationModuleMlfb, communicationModuleCountPerBackplaneBus);
        }
    }
}
