/*
 * Extends the inherited trigger list with the mobile and stationary reader MLFB keys. On execution
 * it reads three options: the mobile reader MLFB, the stationary reader MLFB and the communication
 * module MLFB. It then passes each reader option to the inherited UpdateOption, but only when that
 * reader and a communication module both have a value.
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
    internal class ReaderCountPerCommunicationModuleValue : ReaderCountPerCommunicationModuleValueBase
    {
        public ReaderCountPerCommunicationModuleValue(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device? currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// The base triggers come first, and the two reader keys are added after them, so a change
        /// to either reader selection also reruns this action.
        /// </summary>
        public override IEnumerable<string?> Triggers
        {
            get
            {
                foreach (string? trigger in base.Triggers)
                {
                    yield return trigger;
                }

                yield return "MobileCodeReaderMlfb";
                yield return "CodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            UserSelectionConfiguratorOptionalString mobileReaderMlfb = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalString stationaryReaderMlfb = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalString cmMlfb = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            // The two readers are checked separately, so UpdateOption can run twice in one call,
            // or not at all when no communication module is selected.
            if (mobileReaderMlfb.HasValue && cmMlfb.HasValue)
            {
                UpdateOption(model, mobileReaderMlfb);
            }

            if (stationaryReaderMlfb.HasValue && cmMlfb.HasValue)
            {
                UpdateOption(model, stationaryReaderMlfb);
            }
        }
    }
}
