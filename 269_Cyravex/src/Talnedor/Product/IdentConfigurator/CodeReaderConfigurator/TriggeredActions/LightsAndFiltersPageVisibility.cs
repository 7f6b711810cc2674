/*
 * Shows the lights-and-filters page only while a stationary reader is selected. The check runs
 * again whenever the camera-and-lens page or the reader option changes.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class LightsAndFiltersPageVisibility : IdentTriggeredActionBase
    {
        public LightsAndFiltersPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) 
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CameraAndLensPage";
                yield return "CodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorComposition page = UserSelectionStructureHelper.GetPage(model, "LightsAndFiltersPage");
            // A null result from GetSelectedStationaryReader hides the page. Any non-null reader
            // shows it, even one whose articles include no lights or filters.
            page.Visible = CodeReaderHelper.GetSelectedStationaryReader(model) != null;
        }
    }
}
