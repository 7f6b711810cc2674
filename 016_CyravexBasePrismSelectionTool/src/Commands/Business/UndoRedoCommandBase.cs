using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Undo;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Abstract base class for undo and redo
/// </summary>
public abstract class UndoRedoCommandBase : BusinessCommand
{
    #region Fields

    /// <summary>
    /// The command service is holding all the commands and managing the redundant code for calling Commands.
    /// </summary>
    private ICommandService _commandService;

    /// <summary>
    /// the action message which is published after the undo took place
    /// </summary>
    private IMessage _inverseActionMessage;

    #endregion

    #region Overrides

    /// <summary>
    ///     The command service
    /// </summary>
    protected ICommandService CommandService => _commandService ??= ServiceLocator.GetInstance<ICommandService>();

    /// <summary>
    ///     An optional action after the command was executed.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
        // Checked after the undo or redo changed the graph, so a selection it removed is detected.
        var selectedItemIsValidAfterUndo = CheckSelectedIdentifiableExists();
        CommandService.RaiseContextChanged();
        Messenger.Publish(_inverseActionMessage);

        // When the selected project or device no longer exists, the selection falls back to the
        // solution root, which is cast to Project and assumed not null.
        if (!selectedItemIsValidAfterUndo)
        {
            StateMachineClientBusiness.SelectProject((Project)SolutionGraph.GetSolution()!);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Checks if the selected identifiable still exists, either the project or the device.
    /// If no identifiable is selected it will also return true
    /// </summary>
    /// <returns></returns>
    private bool CheckSelectedIdentifiableExists()
    {
        var project = StateMachineClientBusiness.GetSelectedProject();
        if (null != project && SolutionGraph.ExistsIdentifiable(project))
        {
            return true;
        }

        var device = StateMachineClientBusiness.GetSelectedDevice();
        if (null != device && SolutionGraph.ExistsIdentifiable(device))
        {
            return true;
        }

        // If the state is still waitingForInput there is nothing to do
        if (StateMachineClientBusiness.GetCurrentState() is BusinessWaitingForInputState)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets a commadresult containing all identifiables of the Changed graph elements in the solution
    /// </summary>
    /// <returns></returns>
    protected CommandResult GetCommandResult()
    {
        // This must run before the undo or redo moves CurrentPatchGroup, since both the facts and
        // the inverse message come from the group about to be applied.
        var identifiablesFromPatchGroup = GetIdentifiableFromPatchGroup(UndoRedoService.CurrentPatchGroup).ToArray();

        // save the inverse message for after the undo
        _inverseActionMessage = UndoRedoService.CurrentPatchGroup.State.InverseActionMessage;

        return new CommandResult
        {
            Facts = identifiablesFromPatchGroup
        };
    }

    /// <summary>
    /// Gets identifiable from changed nodes
    /// </summary>
    /// <param name="patchGroup">The patchgroup.</param>
    protected IEnumerable<IIdentifiable<string>> GetIdentifiableFromPatchGroup(GraphPatchGroup patchGroup)
    {
        // One node can appear in several patches of a group, so duplicates are removed to report
        // each identifiable once.
        return InternalGetIdentifiableFromPatchGroup(patchGroup).Distinct();
    }

    /// <summary>
    /// Gets identifiable from changed nodes
    /// </summary>
    /// <param name="patchGroup">The patch group.</param>
    /// <returns>Enumeration of <see cref="IIdentifiable{T}"/>s.</returns>
    private static IEnumerable<IIdentifiable<string>> InternalGetIdentifiableFromPatchGroup(GraphPatchGroup patchGroup)
    {
        // A null patch group yields an empty sequence, so callers can pass CurrentPatchGroup
        // without checking it.
        if (patchGroup == null)
        {
            yield break;
        }

        foreach (var patch in patchGroup.Patches)
        {
            // A patch carries either a graph element or an edge; each cast yields null for the
            // other kind, so at most one of the two yields per patch.
            IIdentifiable<string>? node = (patch as Patch<IGraph, object?, IGraphElement>)?.ActionValue;
            if (node != null)
            {
                yield return node;
            }

            var edge = (patch as Patch<IGraph, object?, IEdge>)?.ActionValue;
            if (edge != null)
            {
                yield return edge;
            }
        }
    }

    #endregion
}
