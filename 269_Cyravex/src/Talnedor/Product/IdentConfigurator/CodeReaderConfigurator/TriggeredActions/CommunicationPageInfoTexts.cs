/*
 * Supplies the reader order number that the shared communication page info text logic works from,
 * taking it from the mobile or stationary reader selection. It is re-evaluated when the camera and
 * lens page, either reader, the communication module, the connection type or the non-module
 * connection changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class CommunicationPageInfoTexts : CommunicationPageInfoTextsBase
{
    public CommunicationPageInfoTexts(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CameraAndLensPage";
            yield return "CodeReaderMlfb";
            yield return "MobileCodeReaderMlfb";
            yield return "CommunicationModuleMlfb";
            yield return "ConnectionType";
            yield return "NonModuleConnection";
        }
    }

    /// <summary>
    /// Both the mobile and stationary selections resolve through one helper, so the info texts
    /// follow whichever reader is set.
    /// </summary>
    protected override string GetReaderMlfb(IGraph model)
    {
        return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
    }
}
