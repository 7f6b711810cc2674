/*
 * Removes the Device objects found in an enumerable command parameter from the solution graph,
 * then reopens the network configurator that was shown before. SetDevices fills the shared
 * _devices field in both CanExecuteInternal and ExecuteInternal. ExecuteInternal records the
 * active configurator module before it removes anything. ActionAfterTransactionContextAction then
 * uses that recorded module, so it relies on ExecuteInternal having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes a eiter a single object from the graph
    /// </summary>
    public class RemoveFromNetworkConfiguratorCommand : ClipboardCommand
    {
        /// <summary>
        /// Holds the AppModule of the ModuleInProjectSelectedState that was active when execution
        /// started, or null in any other state.
        /// </summary>
        private string _currentConfigurator;
        /// <summary>
        /// A lazily filtered view of the parameter; a null parameter leaves the previous value in
        /// place.
        /// </summary>
        private IEnumerable<Device> _devices;

        /// <inheritdoc />
        protected override string CommandActionContext => "Remove.Identifiable";

        /// <inheritdoc />
        protected override void ActionAfterTransactionContextAction()
        {
            Messenger.Publish(new DevicesRemovedMessage(this, Array.Empty<Device>()));
            // Reopens the recorded configurator after the removal, passing null when none was
            // recorded.
            new ShowNetworkConfiguratorCommand().Execute(this._currentConfigurator);
        }

        /// <inheritdoc />
        protected override bool CanExecuteInternal(object parameter)
        {
            SetDevices(parameter);
            // Returns false for a null parameter unless an earlier call has already set devices,
            // and false when the parameter holds no Device.
            return _devices != null && _devices.Any();
        }

        /// <inheritdoc />
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        /// <inheritdoc />
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The configurator is recorded before any device is removed.
            RememberCurrentConfigurator();
            SetDevices(parameter);

            Cyravex.Business.Messages.IdentifiableMessage identifiableMessageDo = null;
            Cyravex.Business.Messages.IdentifiableMessage identifiableMessageUndo = null;
            string defaultContextDo = string.Empty;
            List<IIdentifiable<string>> facts = new List<IIdentifiable<string>>();
            Cyravex.Messaging.IMessage groupChangedStateMessage = null;

            foreach (var item in _devices)
            {
                if (SolutionGraph.ExistsIdentifiable(item))
                {
                    var obj = ClipboardCommand.Remove(SolutionGraph, item, out groupChangedStateMessage, out defaultContextDo, out identifiableMessageDo, out identifiableMessageUndo);
                    // Only the first removed device and the object that Remove returned for it
                    // become facts; later removals add nothing.
                    if (!facts.Any())
                    {
                        facts.Add(obj);
                        facts.Add(item);
                    }
                }
            }

            // The out variables hold the values of the last Remove call, so only that call's group
            // message and do/undo messages are used.
            if (groupChangedStateMessage != null)
            {
                StateMachineClientBusiness.Process(groupChangedStateMessage);
            }

            Cyravex.Transaction.TransactionContext context = new Cyravex.Transaction.TransactionContext(defaultContextDo, identifiableMessageDo, identifiableMessageUndo);

            return new CommandResult
            {
                TransactionContext = context,
                Facts = facts
            };
        }

        private void RememberCurrentConfigurator()
        {
            if (StateMachineClientApplication.GetCurrentState() is not ModuleInProjectSelectedState moduleInProjectSelectedState)
            {
                _currentConfigurator = null;
                return;
            }

            _currentConfigurator = moduleInProjectSelectedState.AppModule;
        }

        private void SetDevices(object parameter)
        {
            if (parameter == null)
            {
                return;
            }
            _devices = new List<Device>();

            // A parameter that is not an enumerable of objects leaves an empty device list, so
            // CanExecuteInternal returns false.
            if(parameter is not IEnumerable<object> enumerable)
            {
                return;
            }
            _devices = enumerable.OfType<Device>();
        }
    }
}
