/*
 * Provides the common base for Sinumerik update commands. It holds the target Device and wraps
 * ArticleContainerHelper lookups by container type for that device. It also seals ExecuteInternal,
 * so every subclass's ExecuteWithoutTransaction runs first and the result always carries the
 * device as its only fact and a TransactionContext named by CommandActionContext.
 * ExecuteWithoutTransaction is public and can also be called directly.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;
using Cyravex.Transaction;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal abstract class UpdateCommandBase : BusinessCommand
{
    public abstract void ExecuteWithoutTransaction();

    protected UpdateCommandBase(Device device)
    {
        Device = device;
    }

    protected Device Device { get; }

    /// <summary>
    /// Left empty so that nothing runs after the transaction context action for these commands.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected ArticleContainer? GetContainer(string containerType)
    {
        return ArticleContainerHelper.GetContainer(SolutionGraph, Device, containerType);
    }

    protected ArticleContainer GetOrCreateContainer(string containerType)
    {
        return ArticleContainerHelper.GetOrCreateContainer(SolutionGraph, Device, containerType);
    }

    /// <summary>
    /// Removing a container type that does not exist for the device does nothing.
    /// </summary>
    protected void RemoveContainer(string containerType)
    {
        var container = GetContainer(containerType);
        if (container != null)
        {
            SolutionGraph.Remove(container);
        }
    }
    /// <summary>
    /// The work runs before the TransactionContext is built, so a failure in
    /// ExecuteWithoutTransaction returns no result.
    /// </summary>
    protected sealed override CommandResult ExecuteInternal(object? parameter)
    {
        ExecuteWithoutTransaction();
        TransactionContext transactionContext = new(CommandActionContext, null, null);
        return new CommandResult
        {
            Facts = new List<object>
            {
                Device
            },
            TransactionContext = transactionContext
        };
    }
}
