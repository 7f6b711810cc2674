/*
 * Adapts the base visibility action for non-module connection cables to Ident communication
 * devices. A change of "CommunicationModuleMlfb" also re-evaluates cable visibility, and the
 * reader is resolved from the solution graph and the current device rather than from the model.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions;

internal class IdentCommunicationNonModuleConnectionCablesVisibility : NonModuleConnectionCablesVisibilityBase
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly Device _currentDevice;

    public IdentCommunicationNonModuleConnectionCablesVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
        ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer)
    {
        _solutionGraph = solutionGraph;
        _currentDevice = currentDevice;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            // This is listed ahead of the base triggers, and the base triggers follow unchanged.
            yield return "CommunicationModuleMlfb";

            foreach (var trigger in base.Triggers)
                yield return trigger;
        }
    }

    protected override string GetReaderMlfb(IGraph model)
    {
        // The model parameter is ignored here.
        return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
    }
}
