/*
 * Shows the connection page only when the communication page is visible and there is something to
 * connect to: a communication module, an ident communication device, or a foreign IO-Link master.
 * It reruns on changes to the communication page and its connection options. RFID systems read
 * module and connection type straight from the model's options, while other systems read them from
 * the selection of the "IdentCommunication" target.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class ConnectionPageVisibility : CommonSystemTriggeredAction
    {
        public ConnectionPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationPage";
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionType";
                yield return "NonModuleConnection";
                yield return "IdentCommunicationDevice";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            bool hasCommunicationModule = HasCommunicationModule(communicationModuleMlfbOption);

            UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
            bool hasIdentCommunicationDevice = CommonStructureHelper.GetIdentCommunicationDeviceOption(model).HasValue;

            UserSelectionConfiguratorComposition connectionPage = UserSelectionStructureHelper.GetPage(model, "ConnectionPage");
            var showConnectionPageForForeignIoLink = CheckIfisForeignIoLink(model);

            // All three alternatives are computed before this line, so both helper lookups run
            // even when the communication page is hidden.
            connectionPage.Visible = communicationPage.Visible && (hasCommunicationModule || hasIdentCommunicationDevice || showConnectionPageForForeignIoLink);
        }

        /// <summary>
        /// RFID systems ask the model helper; other systems look through the stored selection of
        /// the IdentCommunication target.
        /// </summary>
        private bool CheckIfisForeignIoLink(IGraph model)
        {
            if (IdentSystemType == IdentSystemType.RfidSystems)
            {
                return CommonStructureHelper.IsForeignIoLinkSelected(model);
            }

            List<KeyValuePair<string, string>> combinedSelection = GetUserSelectionFromTarget("IdentCommunication");
            // No stored selection means no connection type has been chosen yet, so the page is not
            // opened for a foreign master.
            if (!combinedSelection.Any())
            {
                return false;
            }

            // If the selection is non-empty, it must hold a key ending in ConnectionType, or First
            // throws InvalidOperationException; only the first such key counts.
            var connectionTypeItem = combinedSelection.First(item => item.Key.EndsWith("ConnectionType"));
            if (connectionTypeItem.Value == null)
            {
                return false;
            }

            return connectionTypeItem.Value == "RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster";
        }

        /// <summary>
        /// For RFID, the module option must be both visible and set; for other systems, only a
        /// non-empty MLFB from the connection's communication option counts, and its visibility
        /// flag is ignored.
        /// </summary>
        private bool HasCommunicationModule(UserSelectionConfiguratorOptionalValueBase communicationModuleMlfbOption)
        {
            if (IdentSystemType == IdentSystemType.RfidSystems)
            {
                return communicationModuleMlfbOption.Visible && communicationModuleMlfbOption.HasValue;
            }

            return !string.IsNullOrEmpty(GetCommunicationOptionFromConnection().Item1);
        }
    }
}
