/*
 * Shows the communication module count option only while the communication module option has a
 * value, and hides it otherwise.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

internal class CommunicationModuleCountVisibility(
    ServiceWrapper serviceWrapper,
    IModelInitializer modelInitializer,
    ISolutionGraph solutionGraph,
    Device currentDevice)
    : CommonSystemTriggeredAction(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
{
    public override IEnumerable<string> Triggers
    {
        get { yield return "CommunicationModuleMlfb"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var communicationModuleCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);
        var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
        // Recomputed on every run; whether the module option is itself visible plays no part.
        communicationModuleCountOption.Visible = communicationModuleMlfbOption.HasValue;
    }
}
