/*
 * Shows the management update-articles option when the management update option holds the "Update"
 * version-type text id and the management network option holds "NMS". It is recomputed on either
 * the "ManagementUpgrade" or the "ManagementNetworkOption" trigger. It shares its class name with
 * the diagnostics ShowUpdateArticles but sits in the Management namespace and reads only the
 * management options.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management
{
    internal
        class ShowUpdateArticles
        : TriggeredAction
    {
        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ManagementUpgrade";
                yield return "ManagementNetworkOption";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var showModule = model.GetManagementNetworkOption().ValueIsEqualTo("NMS");
            var versionTypeOption = model.GetManagementUpdateOption();
            var updateArticlesOption = model.GetManagementUpdateArticlesOption();

            // Neither option's visibility is checked; only their values decide.
            updateArticlesOption.Visible = versionTypeOption.ValueIsEqualTo(ConstantLists.VersionTypes["Update"].TextId)
                && showModule;
        }
        #endregion // Implementation of TriggeredAction
    }
}
