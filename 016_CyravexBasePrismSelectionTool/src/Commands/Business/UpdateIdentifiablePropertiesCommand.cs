/*
 * Sets and removes named properties on one Identifiable, then stamps its last write time and
 * returns a result with a transaction context named by PropertiesUpdate and the Identifiable as
 * its only fact. The target and both collections default to null and must be assigned before use;
 * CheckExecuteParameter rejects any that are still null.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class UpdateIdentifiablePropertiesCommand : BusinessCommand
{
    public const string PropertiesUpdate = "SGA.PropertiesUpdate";
    protected override string CommandActionContext => "Update.Properties";

    public Identifiable Identifiable { get; set; } = null!;

    public List<string> PropertiesToRemove { get; set; } = null!;
    public Dictionary<string, object> PropertiesToSet { get; set; } = null!;

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected void AddProperties()
    {
        foreach (var (key, value) in PropertiesToSet)
            Identifiable.SetProperty(key, value, true);
    }

    protected override bool CanExecuteInternal(object? parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object? parameter)
    {
        // Each check throws CommandException instead of returning false, so a missing input stops
        // the command with an error.
        if (null == Identifiable)
            throw new CommandException("Identifiable not set as command property");

        if (null == PropertiesToSet)
            throw new CommandException("PropertiesToSet is null.");

        if (null == PropertiesToRemove)
            throw new CommandException("PropertiesToRemove is null.");

        return true;
    }

    protected override CommandResult ExecuteInternal(object? parameter)
    {
        // Setting runs before removal, so a key present in both PropertiesToSet and
        // PropertiesToRemove ends up removed.
        AddProperties();
        RemoveProperties();

        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Identifiable);
        var transactionContext = new TransactionContext(PropertiesUpdate);

        return new CommandResult
               {
                   TransactionContext = transactionContext,
                   Facts = [Identifiable]
               };
    }

    protected void RemoveProperties()
    {
        PropertiesToRemove.ForEach(prop => { Identifiable.RemoveProperty(prop); });
    }
}
