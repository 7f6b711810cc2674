/*
 * Shows or hides the communication page whenever the camera and lens page or a reader selection
 * changes. The page is always visible for the communication ident system type; for any other type
 * it is visible only once a mobile or stationary reader has been chosen.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class CommunicationPageVisibility : CommonSystemTriggeredAction
{
    public CommunicationPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
        ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CameraAndLensPage";
            yield return "CodeReaderMlfb";
            yield return "MobileCodeReaderMlfb";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        // IdentSystemType comes from the base class, not from the model passed in.
        switch (IdentSystemType)
        {
            case IdentSystemType.IdentCommunication:
                communicationPage.Visible = true;
                break;
            default:
                // A null or empty reader hides the page, for example before any reader is picked.
                communicationPage.Visible = !string.IsNullOrEmpty(CodeReaderHelper.GetSelectedMobileOrStationaryReader(model));
                break;
        }
    }
}
