/*
 * Shared base for project tree commands that add load feeders. It exposes a fixed icon, text id
 * and command locations, and wraps a subclass's CreateLoadFeeder(IReadOnlyGroup) in a command that
 * is enabled only when its parameter is a group.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Commands;

using System.Windows.Input;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

public abstract class CreateLoadFeederProjectTreeCommandBase : IProjectTreeCommand
{
    public CommandLocations Locations { get; } = CommandLocations.All;

    public object Icon { get; } = IconType.AddDevice_Black;

    public object LargeIcon { get; } = IconType.AddDevice_Black;

    public string TextId { get; } = "AddNewLoadFeederProjectTreeCommandName";

    public ICommand Command { get; }

    private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new();

    protected CreateLoadFeederProjectTreeCommandBase()
    {
        // The method group binds to the private object overload, which then dispatches to the
        // abstract group overload.
        Command = new DelegateCommand<object>(CreateLoadFeeder, CanCreateLoadFeeder);
    }

    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    private void CreateLoadFeeder(object commandParameter)
    {
        // A second invocation while one is still running is ignored rather than queued.
        if (!m_ConcurrentSingleEntryScope.TryEnter())
        {
            return;
        }

        try
        {
            if (commandParameter is IReadOnlyGroup group)
            {
                CreateLoadFeeder(group);
            }
            else
            {
                CPDLogger.Assert(false, "parameter was no group");
            }
        }
        finally
        {
            // Leaving in finally keeps the scope usable again even when the subclass throws.
            m_ConcurrentSingleEntryScope.Leave();
        }
    }

    private bool CanCreateLoadFeeder(object commandParameter)
    {
        return commandParameter is IReadOnlyGroup;
    }

    protected abstract void CreateLoadFeeder(IReadOnlyGroup groupToCreateIn);
}
