/*
 * Business command that pushes the user's configurator choices into an infeed system.
 * CheckExecuteParameter throws a CommandException when the infeed system or the selection core is
 * missing. ExecuteInternal ignores its parameter, runs the infeed executor and then the accessory
 * executor over the core's model, and returns a result carrying a new transaction context.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.Commands;

internal class ApplyInfeedSelectionCommand : BusinessCommand
{
    private readonly IUserSelectionConfiguratorCore _core;
    private readonly IInfeedSystem _infeedSystem;
    public ILoadFeederProvider LoadFeederProvider { get; }

    public ApplyInfeedSelectionCommand(IInfeedSystem infeedSystem, IUserSelectionConfiguratorCore core,
        ILoadFeederProvider loadFeederProvider)
    {
        _infeedSystem = infeedSystem;
        _core = core;
        LoadFeederProvider = loadFeederProvider;
    }

    protected override string CommandActionContext => "Apply Dalrilin Infeed Configurator Selection";

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object parameter) => true;

    protected override bool CheckExecuteParameter(object parameter)
    {
        MustNotBeNull(_infeedSystem, "Infeed System");
        MustNotBeNull(_core, "UserSelection Core");
        return true;
    }

    /// <summary>
    /// Throws instead of returning false, so a missing dependency surfaces as an exception named
    /// after it, for example "Infeed System is not set".
    /// </summary>
    private static void MustNotBeNull<T>(T parameter, string parameterName)
    {
        if (parameter is null)
        {
            throw new CommandException(parameterName + " is not set");
        }
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        ExecuteSelectionExecutor(_infeedSystem, LoadFeederProvider);
        var transactionContext = new Transaction.TransactionContext("text", null, null);
        return new CommandResult { TransactionContext = transactionContext };
    }

    /// <summary>
    /// Public, so callers can run both executors with another infeed system or provider. The graph
    /// is still taken from _core.Model, so the core must be set.
    /// </summary>
    public void ExecuteSelectionExecutor(IInfeedSystem infeedSystem, ILoadFeederProvider loadFeederProvider)
    {
        var loadFeederExecutor = new InfeedSelectionExecutor(infeedSystem, _core.Model, loadFeederProvider);
        loadFeederExecutor.ApplyInfeedSelection();

        var accessoryExecutor = new AccessorySelectionExecutor(_core.Model, infeedSystem);
        accessoryExecutor.ApplyAccessorySelection();
    }
}
