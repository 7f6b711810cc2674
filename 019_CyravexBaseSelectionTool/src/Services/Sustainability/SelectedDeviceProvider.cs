/*
 * Reads the selected device from the state machine client and, on request, collects all its
 * articles by walking the solution graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public class SelectedDeviceProvider(
    ISolutionGraph solutionGraph,
    IStateMachineClientBusiness stateMachineClientBusiness) : ISelectedDeviceProvider
{
    private readonly ISolutionGraph _solutionGraph = solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness = stateMachineClientBusiness;

    public Device? GetCurrentDevice()
    {
        return _stateMachineClientBusiness.GetSelectedDevice();
    }

    public IEnumerable<Article> GetArticlesOfCurrentDevice()
    {
        // The device is fetched again on each call, so the result follows the current selection.
        var device = GetCurrentDevice();
        return device.GetArticlesAll<Article>(_solutionGraph);
    }
}
