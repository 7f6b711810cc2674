/*
 * Exposes two operations of the static ControllerExtensions helper as instance methods. It holds
 * the solution graph, project manager, text provider and state machine business those calls need,
 * so callers only pass the account. Both calls pass true as their final argument, and the two
 * helpers take their dependencies in different orders.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.TstCloud.Base.Managers;
using Cyravex.TstCloud.Base.Web.Extensions;
using Cyravex.TstCloud.Business;
using Cyravex.Text;

public class ControllerExtensionsAdapter : IControllerExtensionsAdapter
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProjectManager _projectManager;
    private readonly ITextProvider<string> _textProvider;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    public ControllerExtensionsAdapter(ISolutionGraph solutionGraph, IProjectManager projectManager, ITextProvider<string> textProvider, IStateMachineClientBusiness stateMachineClientBusiness)
    {
        _solutionGraph = solutionGraph;
        _projectManager = projectManager;
        _textProvider = textProvider;
        _stateMachineClientBusiness = stateMachineClientBusiness;
    }

    public void CreateNewSolution(Account account)
    {
        ControllerExtensions.CreateSolution(_solutionGraph, _projectManager, _textProvider, account, true);
    }

    public Project GetTarget(Account account)
    {
        // Returns whatever project the helper picks as the target for device creation for this
        // account.
        return ControllerExtensions.GetTargetOnCreateDevice(account, _stateMachineClientBusiness, _solutionGraph, _textProvider, _projectManager, true);
    }
}
