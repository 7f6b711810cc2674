/*
 * Connects user selection screens to the solution graph and the command layer. The selected object
 * is read from the state machine's current selection state and resolved to a device. Saving a
 * device goes through UpdateUserSelectionArticlesCommand, which also receives the article numbers
 * to add and to keep. Other business objects only get their selection string stored, either
 * directly or inside SaveCommand when follow-up actions are given.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Action = System.Action;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class UserSelectionService : IUserSelectionService
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IDialogService _dialogService;

    public UserSelectionService(ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IDialogService? dialogService = null)
    {
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        // The dialog service is optional and stored as given, so it can be null when it is passed
        // on to the compare area.
        _dialogService = dialogService!;
    }

    public bool Exists(IBusinessObject identifiable)
    {
        return _solutionGraph.ExistsIdentifiable(identifiable);
    }

    public IBusinessObject? GetSelectedBusinessObject()
    {
        // Outside a selection state there is no selection, so null is returned.
        if (_stateMachineClientBusiness.GetCurrentState() is not SelectionState selectionState)
        {
            return null;
        }

        // Only the first selected object is considered; an empty selection yields null.
        var objectToShowInFiltering = selectionState.SelectedObjects.FirstOrDefault();

            
        var device = objectToShowInFiltering as Device;
        if (device != null)
        {
            return device;
        }

        var identifiable = objectToShowInFiltering as Identifiable;
        if (identifiable != null)
        {
            // Any other identifiable resolves to its parent Device as found by the graph, and that
            // result is returned unchanged.
            var parentDevice = _solutionGraph.GetParent<Device>(identifiable);
            return parentDevice;
        }

        return null;
    }

    public ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos, Action<string> itemSelectedAction)
    {
        // The compare area is built with article comparing on, highlighting only differences and a
        // scheduler from the current synchronization context. This call must therefore run on a
        // thread that has one, because TaskScheduler.FromCurrentSynchronizationContext throws
        // otherwise.
        return TechnicalCompareFactory.GetTechnicalCompareArea(true, [TaskScheduler.FromCurrentSynchronizationContext(), TechnicalCompareOptions.HighlightOnlyDifferences], itemSelectedAction, _dialogService);
    }

    public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, string selections, string propertyKey)
    {
        if (identifiable is Device)
        {
            new UpdateUserSelectionArticlesCommand
            {
                Device = (Device)identifiable,
                Mlfbs = mlfbs,
                MlfbsToKeep = mlfbsToKeep,
                UserSelectionsKey = propertyKey,
                UserSelections = selections
            }.Execute(null);
            return;
        }

        // Without actions no command is created: the selection string is written straight onto the
        // object.
        UserSelectionPersistenceHelper.SetUserSelectionsProperty(identifiable, selections);
    }

    public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, string selections, string propertyKey, IEnumerable<Action> actions)
    {
        if (identifiable is Device)
        {
            new UpdateUserSelectionArticlesCommand
            {
                Device = (Device)identifiable,
                Mlfbs = mlfbs,
                MlfbsToKeep = mlfbsToKeep,
                UserSelectionsKey = propertyKey,
                UserSelections = selections,
                Actions = actions,
            }.Execute(null);
            return;
        }

        // With actions, the write and the actions run together inside one SaveCommand execution.
        new SaveCommand(identifiable, selections, actions).Execute(null);
    }

    /// <summary>
    /// Command that writes the selection string, runs the caller's actions in order and reports the
    /// object as changed under a property-change transaction context; it can always execute and
    /// accepts any parameter.
    /// </summary>
    private sealed class SaveCommand : BusinessCommand
    {
        private readonly IEnumerable<Action> _actions;
        private readonly IBusinessObject _identifiable;
        private readonly string _selections;

        protected override string CommandActionContext { get; } = "Save User Selections";

        public SaveCommand(IBusinessObject identifiable, string selections, IEnumerable<Action> actions)
        {
            _identifiable = identifiable;
            _selections = selections;
            _actions = actions;
        }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object? parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object? parameter)
        {
            return true;
        }

        protected override CommandResult ExecuteInternal(object? parameter)
        {
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(_identifiable, _selections);

            foreach (var action in _actions)
            {
                action();
            }

            // The result names the object as its only fact, together with this property-change
            // transaction context.
            var propertyContext = new Transaction.TransactionContext("SGA.PropertyChange", null, null);

            return new CommandResult
            {
                Facts = new[] { _identifiable },
                TransactionContext = propertyContext
            };
        }
    }
}
