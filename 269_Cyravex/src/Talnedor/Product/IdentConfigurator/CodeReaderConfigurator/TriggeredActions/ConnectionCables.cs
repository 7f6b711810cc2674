/*
 * Fills the connection cable choices for code readers, tagging them with the CodeReadingSystems
 * device type and taking the reader from the mobile or stationary selection. Its trigger list
 * matches the cable visibility action's list: six local names followed by the base triggers.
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

internal class ConnectionCables : ConnectionCablesBase
{
    public ConnectionCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    protected override string DeviceType => "CodeReadingSystems";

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

            // Base triggers follow the local ones, so changes to the base's own trigger options
            // still re-run this action.
            foreach (var trigger in base.Triggers)
            {
                yield return trigger;
            }
        }
    }

    /// <summary>
    /// No information text is attached to any combination of reader, module and preassembly here;
    /// every call returns an empty string whatever its arguments.
    /// </summary>
    protected override string GetInformationTextId(string readerMlfb, string communicatonMlfb, bool preassembled)
    {
        return string.Empty;
    }

    protected override string GetReaderMlfb(IGraph model)
    {
        return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
    }
}
