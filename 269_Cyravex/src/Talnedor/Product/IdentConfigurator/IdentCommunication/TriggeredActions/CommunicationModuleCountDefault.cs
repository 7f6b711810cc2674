/*
 * Supplies a default count of 1 for communication modules once the communication module MLFB
 * option holds a value. Triggers ties the action to that MLFB option, and Execute reads both the
 * MLFB and count options from the model graph through CommonStructureHelper. A count that is
 * already filled is left untouched, so the default only fills an empty field and never overwrites
 * a user's choice.
 */
using System.Collections.Generic;

using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    internal class CommunicationModuleCountDefault : CommonSystemTriggeredAction
    {
        public CommunicationModuleCountDefault(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice
        ) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            // The MLFB option is the single trigger; the count option itself is not listed here.
            get { yield return Common.CommonStructureNames.CommunicationPage.CommunicationModuleMlfb; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString communicationModuleMlfb = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            UserSelectionConfiguratorOptionalInt communicationModuleCount = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            // With no MLFB selected there is nothing to default, so the count also stays empty.
            if (!communicationModuleMlfb.HasValue)
            {
                return;
            }

            // Only an empty count is set: a count of 3 already entered stays 3, while an empty one
            // becomes 1.
            if (!communicationModuleCount.HasValue)
            {
                communicationModuleCount.Value = 1;
            }
        }
    }
}
