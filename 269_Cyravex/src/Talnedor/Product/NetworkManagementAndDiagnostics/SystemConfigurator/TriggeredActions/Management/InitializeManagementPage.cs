// InitializeManagementPage: fills the Management page's choice lists (network option, version type, update articles,
// delivery types) and its operating-system info text once for the root, as InitializeDiagnosticsPage does for its page.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management
{
    internal class InitializeManagementPage : TriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public InitializeManagementPage(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        public override IEnumerable<string> Triggers { get; } = "Root".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            SetAvailableValuesAndSelectValue(model.GetManagementNetworkOption(), _serviceWrapper.GetNetworkOptions());
            SetAvailableValuesAndTrySelectValue(model.GetManagementUpdateOption(), _serviceWrapper.GetSoftwareVersions());
            SetAvailableValuesAndSelectValue(model.GetManagementUpdateArticlesOption(), _serviceWrapper.GetSoftwareUpdateArticleNumber());
            // Delivery types become text ids the same way as on the diagnostics page.
            SetAvailableValuesAndSelectValue(model.GetManagementDeliveryTypeOption(),
                _serviceWrapper.GetDeliveryTypes().Select(d => $"{Constants.TextIdPrefix}.{d}"));
            model.GetOperatingSystemInfoOption().Value = _serviceWrapper.GetProgramText(Constants.ManagementPage.OperatingSystemInfoContent);
        }
    }
}
