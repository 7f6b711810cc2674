/*
 * Hides the IO-Link port option whenever the communication page changes, except for RFID systems,
 * where the option is left as is. It only ever sets the option to hidden and never shows it again.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class HideAdditionalNetworkOptions : CommonSystemTriggeredAction
    {
        public HideAdditionalNetworkOptions(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationPage";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // RFID systems keep whatever visibility other actions gave the port option.
            if (IdentSystemType == IdentSystemType.RfidSystems)
            {
                return;
            }

            UserSelectionConfiguratorOptionalString ioLinkPortOption = CommonStructureHelper.GetIoLinkPortOption(model);
            ioLinkPortOption.Visible = false;
        }
    }
}
