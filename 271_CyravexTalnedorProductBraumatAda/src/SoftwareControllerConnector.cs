/*
 * Links a software controller device to an IPC device in the solution graph through an outgoing
 * connection named SoftwareControllerIpc.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class SoftwareControllerConnector
{
    private readonly IResolver _resolver;

    public SoftwareControllerConnector(IResolver resolver)
    {
        _resolver = resolver;
    }

    public void Connect(IGraph graph, IDevice softwareController, IDevice ipc)
    {
        // The cast requires graph to be an IReadOnlyGraphImplementation; any other IGraph throws
        // InvalidCastException.
        var solutionGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        var deviceFactoryService = _resolver.Resolve<IDeviceFactoryService>();
        var ipcDeviceImplementation = solutionGraph.GetIdentifiable<Device>(ipc.Id);
        var softwareDeviceImplementation = solutionGraph.GetIdentifiable<Device>(softwareController.Id);
        // The modifier is bound to the controller, so the connection runs from controller to IPC.
        var softwareDeviceModifier = deviceFactoryService.GetDeviceModifier(solutionGraph, softwareDeviceImplementation);
        softwareDeviceModifier.CreateOutgoingConnection(ipcDeviceImplementation, "SoftwareControllerIpc");
    }
}
