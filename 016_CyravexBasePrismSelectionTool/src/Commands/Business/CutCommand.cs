/*
 * Cuts the current selection: a CopyCommand in cut mode runs first, then the selected objects and
 * those GetConnectedObjects returns for them are removed from SolutionGraph. CanExecuteInternal
 * requires a SelectionState, rejects a selected Solution and asks each ExtensibleGroup parent's
 * tree modifier whether its selected object can be cut. ExecuteInternal records the parent of the
 * selection, and RemoveIdentifiable stores the last business trigger and whether anything was
 * removed. ActionAfterTransactionContextAction then uses these fields to feed the trigger to the
 * business state machine, select the parent and raise a context change.
 */
using Cyravex.Business.Messages;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CutCommand : ClipboardCommand
    {
        /// <summary>
        /// Holds the trigger from the last Remove call; it stays null when the loop removes
        /// nothing.
        /// </summary>
        private IMessage _businessTrigger;
        /// <summary>
        /// Taken from the state before removal and selected afterwards.
        /// </summary>
        private IIdentifiable<string> _parent;
        /// <summary>
        /// Reset in ExecuteInternal and set once any object passes the checks in RemoveIdentifiable
        /// and is removed.
        /// </summary>
        private bool _removedAny;

        /// <summary>
        /// Context-Action für Ablaufanalyse
        /// </summary>
        protected override string CommandActionContext => "CutCommand";

        protected override void ActionAfterTransactionContextAction()
        {
            if (_businessTrigger != null)
            {
                StateMachineClientBusiness.Process(_businessTrigger);
            }

            // The parent is selected only when something was removed and the state is not
            // ProjectsSelectedState.
            if (_removedAny && !(StateMachineClientBusiness.GetCurrentState() is ProjectsSelectedState))
            {
                BusinessCommandHelper.SelectIdentifiable(StateMachineClientBusiness, this, _parent);
            }
            CommandService.RaiseContextChanged();
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // The as-cast yields null for any state that is not a SelectionState, and the command
            // is then disabled.
            var currentState = StateMachineClientBusiness.GetCurrentState() as SelectionState;
            if (currentState == null)
            {
                return false;
            }

            // A selected Solution can never be cut.
            if (currentState is ProjectsSelectedState projectsSelectedState && projectsSelectedState.Project is Solution)
            {
                return false;
            }

            foreach (var selectedObject in currentState.SelectedObjects)
            {
                var project = SolutionGraph.GetParent<Project>(selectedObject);
                // Only objects whose parent project is an ExtensibleGroup are checked by a tree
                // modifier; any other object passes this loop.
                if (project is ExtensibleGroup target && !GetTreeModifierForProject(target).CanCut(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(selectedObject, ProjectTreeItemConverter)))
                {
                    return false;
                }
            }

            // When IsSelectedSlotEmpty has a value, that value is returned as the result; null
            // falls through to true.
            var selectedSlotEmpty = IsSelectedSlotEmpty();
            if (selectedSlotEmpty != null)
            {
                return (bool)selectedSlotEmpty;
            }

            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // Unlike CanExecuteInternal, a missing SelectionState here throws instead of returning
            // false.
            if (StateMachineClientBusiness.GetCurrentState() is not SelectionState currentState)
            {
                throw new CommandException("SelectionState expected");
            }

            // Only the first selected object is checked for null and for CatalogItem.
            var selectedObject = currentState.SelectedObjects.FirstOrDefault();
            if (selectedObject == null)
            {
                throw new CommandException("no object selected");
            }

            // Catalog items end the check with false and no exception.
            if (selectedObject is CatalogItem)
            {
                return false;
            }

            return CanExecuteInternal(parameter);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The copy runs before removal, while the selected objects still exist in
            // SolutionGraph.
            new CopyCommand(isCut: true).Execute(null);
            // Example: in RackSelectedState the owning Device becomes the parent; a module prefers
            // its slot and falls back to its device, and an accessory prefers its module and falls
            // back to its device.
            _parent = GetParentIdentifiableFromCurrentState();
            _removedAny = false;

            return RemoveIdentifiable();
        }

        private IIdentifiable<string> GetParentIdentifiableFromCurrentState()
        {
            var state = StateMachineClientBusiness.GetCurrentState();
            if (state is ProjectsSelectedState projectSelectedState)
            {
                return SolutionGraph.GetParent<Project>(projectSelectedState.Project);
            }

            if (state is DevicesSelectedState deviceSelectedState)
            {
                return SolutionGraph.GetParent<Project>(deviceSelectedState.Device);
            }

            if (state is RackSelectedState rackListSelectedState)
            {
                return SolutionGraph.GetParent<Device>(rackListSelectedState.Rack);
            }

            if (state is SlotsSelectedState slotsSelectedState)
            {
                return slotsSelectedState.Slot.Source;
            }

            if (state is ModuleSelectedState moduleSelectedState)
            {
                var parent = SolutionGraph.GetSlot(moduleSelectedState.Module);
                if (parent != null)
                {
                    return parent;
                }

                return SolutionGraph.GetDevice(moduleSelectedState.Module);
            }

            if (state is AccessorySelectedState accessorySelectedState)
            {
                var parent = SolutionGraph.GetModule(accessorySelectedState.Accessory);
                if (parent != null)
                {
                    return parent;
                }

                return SolutionGraph.GetDevice(accessorySelectedState.Accessory);
            }

            // Any other state gives no parent.
            return null;
        }

        private CommandResult RemoveIdentifiable()
        {
            IdentifiableMessage removedMessage = null;
            IdentifiableMessage createdMessage = null;
            // Each Remove call overwrites the context, the messages and the trigger, so the values
            // of the last removed object are used; with nothing removed, the context stays empty
            // and the messages stay null.
            var transactionActionContext = string.Empty;
            var toBePublishedObjects = new List<IIdentifiable<string>>();
            IMessage businessTrigger = null;

            var selectedObjects = ((SelectionState)StateMachineClientBusiness.GetCurrentState()).SelectedObjects.ToList();

            // Union drops duplicates and yields the connected objects before the selected ones.
            foreach (var identifiable in GetConnectedObjects(selectedObjects).Union(selectedObjects))
            {
                if (!SolutionGraph.ExistsIdentifiable(identifiable))
                {
                    continue;
                }

                // In portal view, projects are skipped and stay in the graph.
                if (IsPortalViewActiv() && identifiable is Project)
                {
                    continue;
                }

                // Remove returns the identifiable that should be selected next.
                var newSelectedIdentifiable = Remove(SolutionGraph, identifiable, out businessTrigger, out transactionActionContext,
                    out removedMessage, out createdMessage);

                // Both the object to select next and the removed object are published as facts.
                toBePublishedObjects.Add(newSelectedIdentifiable);
                toBePublishedObjects.Add(identifiable);
                _removedAny = true;
            }

            _businessTrigger = businessTrigger;
            // Here the removal message comes first and the created message second, the reverse of
            // the order used by the creating commands.
            var transactionContext = new TransactionContext(transactionActionContext, removedMessage, createdMessage);
            return new CommandResult { TransactionContext = transactionContext, Facts = toBePublishedObjects };
        }
    }
}
