/*
 * Shows the mobile reader count only when the mobile reader option is visible and the current
 * device type is IdentPlantConfiguration.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class MobileReaderCountVisibility : CommonSystemTriggeredAction
    {
        public MobileReaderCountVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) 
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SystemPage";
                yield return "StationaryOrMobile";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);

            UserSelectionConfiguratorOptionalInt mobileReaderCountOption = CodeReaderStructureHelper.GetMobileReaderCountOption(model);
            // This reads the visibility that MobileReaderMlfbs sets on the same StationaryOrMobile
            // trigger, so the result reflects a new choice only if that action has already run.
            // Only visibility changes here, and the count's value is left untouched.
            mobileReaderCountOption.Visible = mobileReaderMlfbOption.Visible && CurrentDevice.DeviceTypeId == "IdentPlantConfiguration";
        }
    }
}
