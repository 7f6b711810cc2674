/*
 * Hides the reader-count-per-communication-module option on the communication page. Execute
 * fetches the option from the model graph through CommonStructureHelper and sets Visible to false
 * on every run, without checking any other option. The solution graph and device are passed
 * through to the CommonSystemTriggeredAction base constructor; Execute does not use them.
 */
using System.Collections.Generic;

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
    /// <summary>
    /// Hides the <see cref="Common.CommonStructureNames.CommunicationPage.ReaderCountPerCommunicationModule" /> option
    /// </summary>
    internal class HideReaderCountPerCommunicationModuleOption : CommonSystemTriggeredAction
    {
        public HideReaderCountPerCommunicationModuleOption(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice
        ) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            // Shares the communication page name as its trigger with the other hide actions in
            // this namespace.
            get { yield return Common.CommonStructureNames.CommunicationPage.Name; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalInt readerCountPerCommunicationModuleOption = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(model);
            // Changing visibility leaves the option's value as it is, so a reader count set
            // earlier stays in the model.
            readerCountPerCommunicationModuleOption.Visible = false;
        }
    }
}
