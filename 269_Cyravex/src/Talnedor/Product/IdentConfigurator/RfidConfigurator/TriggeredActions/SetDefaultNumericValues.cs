/*
 * Fills in count options when the communication module, reader or transponder MLFB changes. Each
 * count option is handed, paired with the MLFB option it depends on, to the inherited
 * UpdateCountOption. The antenna count has no MLFB partner and only gets a plain default.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class SetDefaultNumericValues : SetDefaultNumericValuesBase
    {
        public SetDefaultNumericValues(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Any one of these three option names makes Execute re-evaluate every count, not just the
        /// count tied to that option.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ReaderMlfb";
                yield return "TransponderMlfb";
            }
        }

        /// <summary>
        /// The changedOptions argument is not read. Every pair is processed on each call, whichever
        /// trigger fired.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var transponderMlfbOption = RfidStructureHelper.GetTransponderMlfbOption(model);
            var transponderCount = RfidStructureHelper.GetTransponderCountOption(model);
            UpdateCountOption(transponderMlfbOption, transponderCount);

            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            var readerCountOption = RfidStructureHelper.GetReaderCountOption(model);
            UpdateCountOption(readerMlfbOption, readerCountOption);

            var antennaCount = RfidStructureHelper.GetAntennaCountOption(model);
            // An antenna count that already has a value, including one the user entered, is left
            // as it is. Only an empty option is set to 1.
            if (!antennaCount.HasValue)
            {
                antennaCount.Value = 1;
            }

            var communicationModuleMlfb = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            var communicationModuleCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            UpdateCountOption(communicationModuleMlfb, communicationModuleCountOption);

            // The reader count per module and the module count per backplane bus both use the
            // communication module MLFB as their source, as the module count does. All three
            // therefore follow the same module selection.
            var readerCountPerCommunicationModule = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(model);
            UpdateCountOption(communicationModuleMlfb, readerCountPerCommunicationModule);

            var communicationModuleCountPerBackplaneBus = CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(model);
            UpdateCountOption(communicationModuleMlfb, communicationModuleCountPerBackplaneBus);
        }
    }
}
