/*
 * Decides whether connection cable options are shown for code readers. It adds reader, connection
 * and page selections to the triggers inherited from the base and reports the reader through
 * GetReaderMlfb.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class ConnectionCableVisibility : ConnectionCableVisibilityBase
{
    public ConnectionCableVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ConnectionType";
            yield return "ReaderCommunicationType";
            yield return "NonModuleConnection";
            yield return "CameraAndLensPage";
            yield return "CodeReaderMlfb";
            yield return "MobileCodeReaderMlfb";

            // The base triggers are yielded after the local ones, so this override extends the
            // inherited list rather than replacing it; any name in both lists is yielded twice
            // because nothing removes duplicates.
            foreach (var trigger in base.Triggers)
            {
                yield return trigger;
            }
        }
    }

    protected override string GetReaderMlfb(IGraph model)
    {
        return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
    }
}
