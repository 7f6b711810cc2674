/*
 * Keeps the overview page visible only while the connection type is not a foreign IO-Link master.
 * Execute looks up the connection type option and the page in the current model graph and sets the
 * page's visibility.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    // Structure: Triggers the method OverviewPageVisibilty
    // Trigger: Changes of the option 'ConnectionType'
    // Method: Hides the overview page when a foreign
    // IO-Link master is selected as connection type
    internal class OverviewPageVisibilty : CommonSystemTriggeredAction
    {
        public OverviewPageVisibilty(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ConnectionType";
            }
        }

        /// <summary>
        /// The changedOptions argument is not used, so the result depends only on the model's
        /// current state and not on which option changed.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var hasForeignMaster = HasForeignMaster(model);

            var page = UserSelectionStructureHelper.GetPage(model, "OverviewPage");
            // This runs on every trigger, so switching back from a foreign master shows the page
            // again.
            page.Visible = !hasForeignMaster;
        }

        private static bool HasForeignMaster(IGraph model)
        {
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);

            // A hidden connection type option counts as no foreign master, even if its stored
            // value is the foreign one, so the page stays visible.
            if (!connectionTypeOption.Visible)
                return false;

            return connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster");
        }
    }
}
