using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.File;

/// <summary>
/// Service for applying specific file version repairers.
/// </summary>
public class SolutionGraphRepairService : ISolutionGraphRepairService
{
    /// <summary>
    /// Gets the repair actions to execute.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="fileVersion">The file version.</param>
    /// <returns></returns>
    public IEnumerable<Action> GetActionsToExecute(ISolutionGraph graph, string fileVersion)
    {
        ArgumentNullException.ThrowIfNull(graph);
        if (string.IsNullOrEmpty(fileVersion))
        {
            throw new ArgumentNullException(nameof(fileVersion));
        }

        // Every registration is asked, in registration order; a null action means "not applicable"
        // and is dropped. ToList evaluates all registrations now, so later registrations do not
        // change an already returned list.
        return _registrations.Select(registration => registration(graph, fileVersion)).Where(repairAction => repairAction != null).ToList();
    }

    /// <summary>
    /// Registers the specified repair action.
    /// </summary>
    /// <param name="repairAction">The repair action.</param>
    public void Regist(Func<ISolutionGraph, string, Action> repairAction)
    {
        ArgumentNullException.ThrowIfNull(repairAction);

        // Duplicates are not checked; registering twice yields the action twice.
        _registrations.Add(repairAction);
    }

    /// <summary>
    /// Registers the specified repairer.
    /// </summary>
    /// <param name="repairer">The repairer.</param>
    public void Regist(IOldTiaFileRepairer repairer)
    {
        ArgumentNullException.ThrowIfNull(repairer);

        // Only the method is stored, so the delegate keeps the repairer alive for the service's
        // lifetime.
        _registrations.Add(repairer.GetRepairAction);
    }

    private readonly ICollection<Func<ISolutionGraph, string, Action>> _registrations = new List<Func<ISolutionGraph, string, Action>>();
}
