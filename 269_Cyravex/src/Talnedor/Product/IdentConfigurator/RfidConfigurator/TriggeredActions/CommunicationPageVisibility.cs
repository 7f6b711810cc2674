/*
 * Shows or hides the communication page when the reader selection changes. For the communication
 * ident system type the page is always shown. For any other type it is shown only while the reader
 * option is both visible and set, so clearing or hiding the reader hides the page.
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

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set the communication page visibility.
/// </summary>
internal class CommunicationPageVisibility : CommonSystemTriggeredAction
{
    public CommunicationPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorComposition    communicationPage   = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        UserSelectionConfiguratorOptionalString readerMlfbOption    = RfidStructureHelper.GetReaderMlfbOption(model);

        // The page and reader are fetched before the branch because both paths set the page's
        // Visible flag, though only the else branch reads the reader option.
        if (IdentSystemType == IdentSystemType.IdentCommunication)
        {
            // Identsystem communication page has to be always visible
            communicationPage.Visible = true;
        }
        else
        {
            // RFID page is only visible if a reader is selected
            communicationPage.Visible = readerMlfbOption.Visible && readerMlfbOption.HasValue;
        }
    }
}
