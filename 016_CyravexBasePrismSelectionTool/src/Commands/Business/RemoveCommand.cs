/*
 * Removes identifiables from the solution graph: either the one passed as the command parameter,
 * or the current selection together with its connected objects. CanExecuteInternal and
 * ExecuteInternal both build their list through GetItemsToRemove, so the items that were checked
 * are the ones removed. Each item is removed through the inherited Remove, the project tree is
 * notified, the removed items become facts, and the transaction context is built from the do/undo
 * messages that Remove reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes a single object from the graph
    /// </summary>
    public class RemoveCommand : ClipboardCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveCommand" /> class.
        /// </summary>
        public RemoveCommand()
        {
        }

        /// <summary>
        /// Lets code in the same assembly supply the tree notifier, state machine client, graph
        /// component, graph and item converter directly, instead of leaving them to the
        /// parameterless constructor.
        /// </summary>
        internal RemoveCommand(
            IProjectTreeNotifier projectTreeNotifier,
            IStateMachineClientBusiness stateMachineClientBusiness,
            ISolutionGraphAppComponent solutionGraphAppComponent,
            ISolutionGraph solutionGraph,
            IProjectTreeItemConverter projectTreeItemConverter)
        {
            _projectTreeNotifier = projectTreeNotifier;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            this.SolutionGraphAppComponent = solutionGraphAppComponent;
            this.SolutionGraph = solutionGraph;
            _projectTreeItemConverter = projectTreeItemConverter;
        }

        /// <inheritdoc />
        protected override string CommandActionContext => "Remove.Identifiable";

        /// <inheritdoc />
        protected override void ActionAfterTransactionContextAction()
        {
            // The message carries an empty device array, so receivers learn that a removal
            // happened but not which devices were removed.
            Messenger.Publish(new DevicesRemovedMessage(this, Array.Empty<Device>()));
        }

        /// <inheritdoc />
        protected override bool CanExecuteInternal(object parameter)
        {
            if (!CheckExecuteParameter(parameter))
            {
                return false;
            }

            var devices = GetItemsToRemove(parameter).ToList();

            // A Solution can never be removed, and one Solution in the list disables the whole
            // command.
            if (devices.Any(item => item is Solution))
            {
                return false;
            }

            if (devices.Any(IsEmptySlot))
            {
                return false;
            }

            foreach (var item in devices)
            {
                // When the item's direct parent is an ExtensibleGroup, the project's tree modifier
                // must accept removing the converted tree item.
                if (SolutionGraph.GetParent<Identifiable>(item) is ExtensibleGroup extensibleGroup && !GetTreeModifierForProject(extensibleGroup).CanRemove(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(item, ProjectTreeItemConverter)))
                {
                    return false;
                }

                // A second check asks the child handler of the ExtensibleGroup that GetParent
                // returns for the item whether removal is allowed; the handler is created for the
                // converted item.
                var extensibleGroupParent = SolutionGraph.GetParent<ExtensibleGroup>(item);
                if (extensibleGroupParent != null)
                {
                    var synchronisationObject = ProjectTreeItemConverter.Convert(item as Identifiable);
                    if (!GetExtensibleGroupChildTreeExecuteHandler(extensibleGroupParent, synchronisationObject).CanRemove(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(item, ProjectTreeItemConverter)))
                    {
                        return false;
                    }
                }
            }

            // An empty list yields false, even though every check above passed.
            return devices.Count != 0;
        }

        /// <inheritdoc />
        protected override bool CheckExecuteParameter(object parameter)
        {
            // Removal is offered only in a SelectionState whose first selected object exists and
            // is not a CatalogItem; any other state disables the command.
            if (StateMachineClientBusiness.GetCurrentState() is not SelectionState selectionState)
            {
                return false;
            }

            var catalogOrApplication = selectionState.SelectedObjects.FirstOrDefault();
            return catalogOrApplication != null && catalogOrApplication is not CatalogItem;
        }

        /// <inheritdoc />
        protected override CommandResult ExecuteInternal(object parameter)
        {
            var allItemsToRemove = GetItemsToRemove(parameter);

            IdentifiableMessage identifiableMessageDo = null;
            IdentifiableMessage identifiableMessageUndo = null;
            var defaultContextDo = string.Empty;
            var facts = new List<IIdentifiable<string>>();
            IMessage groupChangedStateMessage = null;

            foreach (var item in allItemsToRemove)
            {
                // Items the graph no longer contains are skipped and do not become facts.
                if (!SolutionGraph.ExistsIdentifiable(item))
                {
                    continue;
                }

                // The owning project is read before the removal, while the item still has its
                // parent in the graph; it decides below whether the tree is notified.
                var project = SolutionGraph.GetParent<Project>(item);

                // Every call overwrites the out values, so after the loop the context text, the
                // do/undo messages and the group message come from the last item removed.
                var obj = Remove(SolutionGraph, item, out groupChangedStateMessage, out defaultContextDo, out identifiableMessageDo, out identifiableMessageUndo);
                // Each removed item and what Remove returned become facts, and each removed item
                // triggers a tree notification.
                if (!facts.Contains(item))
                {
                    facts.Add(obj);
                    facts.Add(item);

                    if (project != null)
                    {
                        ProjectTreeNotifier.NotifyRemove(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(item, ProjectTreeItemConverter));
                    }
                }
            }

            // Only the group-change message from the last removal is passed to the state machine.
            if (groupChangedStateMessage != null)
            {
                StateMachineClientBusiness.Process(groupChangedStateMessage);
            }

            // If nothing was removed, the context is built from the initial values: null messages
            // and the unchanged context text.
            return new CommandResult
            {
                TransactionContext = new Cyravex.Transaction.TransactionContext(defaultContextDo, identifiableMessageDo, identifiableMessageUndo),
                Facts = facts
            };
        }

        private IEnumerable<IIdentifiable<string>> GetItemsToRemove(object parameter)
        {
            if (parameter is IIdentifiable<string> item)
            {
                // A single identifiable parameter is removed on its own, without its connected
                // objects.
                return item.Yield();
            }

            if (StateMachineClientBusiness.GetCurrentState() is not SelectionState selectionState)
            {
                return Enumerable.Empty<Identifiable>();
            }

            var itemsToRemove = selectionState.SelectedObjects.ToList();

            // Connected objects come first, so ExecuteInternal removes them before the selected
            // items.
            return GetConnectedObjects(itemsToRemove)
                .Concat(itemsToRemove);
        }
    }
}
