/*
 * Cuts the devices passed as the command parameter. Execution first remembers the module of the
 * current ModuleInProjectSelectedState, then copies the devices with
 * CopyFromNetworkConfiguratorCommand, then removes each one that still exists in SolutionGraph.
 * The removal returns a transaction context and the removed facts.
 * ActionAfterTransactionContextAction then publishes a DevicesRemovedMessage and shows the
 * remembered configurator again. Both CanExecuteInternal and ExecuteInternal call SetDevices, so
 * _devices is state shared between the check and the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class CutFromNetworkConfiguratorCommand : ClipboardCommand
{
    /// <summary>
    /// Stays null when the current state is not a ModuleInProjectSelectedState, and is then passed
    /// to ShowNetworkConfiguratorCommand as is.
    /// </summary>
    private string _currentConfigurator;
    private IEnumerable<Device> _devices;
    protected override string CommandActionContext => "CutCommand";

    protected override void ActionAfterTransactionContextAction()
    {
        Messenger.Publish(new DevicesRemovedMessage(this, Array.Empty<Device>()));
        new ShowNetworkConfiguratorCommand().Execute(_currentConfigurator);
    }

    /// <summary>
    /// SetDevices runs here, so a list that is empty or holds no Device reports false.
    /// </summary>
    protected override bool CanExecuteInternal(object parameter)
    {
        SetDevices(parameter);
        return _devices != null && _devices.Any();
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        // No parameter validation here; an empty device set is rejected by CanExecuteInternal
        // instead.
        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        RememberCurrentConfigurator();
        SetDevices(parameter);
        // The copy runs before RemoveIdentifiable, while the devices are still in SolutionGraph.
        new CopyFromNetworkConfiguratorCommand().Execute(parameter);
        return RemoveIdentifiable();
    }

    private void RememberCurrentConfigurator()
    {
        var moduleInProjectSelectedState =
            StateMachineClientApplication.GetCurrentState() as ModuleInProjectSelectedState;
        _currentConfigurator = moduleInProjectSelectedState?.AppModule;
    }

    private CommandResult RemoveIdentifiable()
    {
        // Each removal overwrites these values, so the context carries only the last device's
        // messages and action name. With no removable device it gets an empty name and null
        // messages.
        IdentifiableMessage messageBeforeActionOnDevices = null;
        IdentifiableMessage messageAfterActionOnDevices = null;
        var actionContext = string.Empty;

        var removedFacts = new List<IIdentifiable<string>>();
        foreach (var device in _devices)
            if (SolutionGraph.ExistsIdentifiable(device))
            {
                var identifiableMessageContainer =
                    Remove(SolutionGraph, device, out _, out actionContext,
                        out messageBeforeActionOnDevices, out messageAfterActionOnDevices);

                // Each removed device adds two facts: the returned container and the device
                // itself.
                removedFacts.Add(identifiableMessageContainer);
                removedFacts.Add(device);
            }

        var context =
            new TransactionContext(actionContext, messageBeforeActionOnDevices, messageAfterActionOnDevices);

        return new CommandResult
        {
            TransactionContext = context,
            Facts = removedFacts
        };
    }

    private void SetDevices(object parameter)
    {
        // A null parameter keeps the previous _devices, so a check with null reflects the last
        // list that was set.
        if (parameter == null) return;

        _devices = new List<Device>();
        // A parameter that is not an IEnumerable<object> leaves an empty list.
        if (parameter is not IEnumerable<object> objectDevices) return;

        // OfType drops non-Device items and is evaluated again on every enumeration.
        _devices = objectDevices.OfType<Device>();
    }
}
