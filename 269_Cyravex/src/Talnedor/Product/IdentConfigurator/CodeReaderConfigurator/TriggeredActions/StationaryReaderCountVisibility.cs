/*
 * Runs only on the camera and lens page trigger. It shows the stationary reader count option when
 * the system type is IdentPlantConfiguration and hides it otherwise.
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
    internal class StationaryReaderCountVisibility : CommonSystemTriggeredAction
    {
        public StationaryReaderCountVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device? currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string?> Triggers
        {
            get
            {
                yield return "CameraAndLensPage";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            UserSelectionConfiguratorOptionalInt option = CodeReaderStructureHelper.GetStationaryReaderCountOption(model);
            // Visibility is reassigned in both directions on every run, so switching the system
            // type away hides the option again. The option's value is not changed.
            option.Visible = IdentSystemType == IdentSystemType.IdentPlantConfiguration;
        }
    }
}
