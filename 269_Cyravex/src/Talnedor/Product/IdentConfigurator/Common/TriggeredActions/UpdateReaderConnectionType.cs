/*
 * For RFID systems, reacts to a change of the reader communication type or the reader MLFB by
 * adjusting the dependent connection type and communication module options. The value "Other"
 * forces the connection type to Other and clears the module. The communication module value clears
 * only the connection type. Any other value, or no value, leaves both options untouched.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class UpdateReaderConnectionType : CommonSystemTriggeredAction
    {
        public UpdateReaderConnectionType(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Option names whose change makes this action run.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderCommunicationType";
                yield return "ReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Other ident system types have no reader communication page to adjust, so the action
            // does nothing.
            if (IdentSystemType != IdentSystemType.RfidSystems)
            {
                return;
            }

            var readerCommunication = CommonStructureHelper.GetReaderCommunicationTypeOption(model);
            // Nothing is selected yet, so the dependent options keep their current values.
            if (!readerCommunication.HasValue)
            {
                return;
            }

            var connectionType = CommonStructureHelper.GetConnectionTypeOption(model);
            var communicationModule = CommonStructureHelper.GetIdentCommunicationDeviceOption(model);

            if (readerCommunication.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other"))
            {
                connectionType.Value = "RfidConfigurator.CommunicationPage.ConnectionType.Other";
                communicationModule.ClearValue();
            }
            else if (readerCommunication.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule"))
            {
                // Only the connection type is reset here; the chosen communication module is kept.
                connectionType.ClearValue();
            }
        }
    }
}
