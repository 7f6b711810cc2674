using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Command to configure an io device to be connected to a specific controller.
/// </summary>
/// <seealso cref="Commands.Business.BusinessCommand" />
public class UpdateConnectionCommand : BusinessCommand
{
    #region Constants

    /// <summary>
    /// Constant action context.
    /// </summary>
    private const string ActionContext = @"SGA.SetIoController";
    
    #endregion

    #region Overrides

    /// <summary>
    ///     Context for command transaction.
    /// </summary>
    /// <value>
    ///     The command action context.
    /// </value>
    protected override string CommandActionContext => ActionContext;

    /// <summary>
    ///     Gets or sets the io device.
    /// </summary>
    /// <value>
    ///     The io device.
    /// </value>
    public Device IoDevice { get; set; }

    /// <summary>
    ///     Gets or sets the new controller.
    /// </summary>
    /// <value>
    ///     The new controller.
    /// </value>
    public Device NewController { get; set; }

    /// <summary>
    ///     An optional action after the command was executed.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
    }

    /// <summary>
    ///     Define if the command can be actually executed.
    /// </summary>
    /// <returns>
    ///     True if command can be executed, otherwise false.
    /// </returns>
    protected override bool CanExecuteInternal(object parameter)
    {
        // Choosing the controller that is already current makes this return false, so the command
        // is not offered.
        var currentController = IoControllerHelper.GetCurrentIoController(SolutionGraph, ProductService, IoDevice);
        return currentController != NewController;
    }

    /// <summary>
    ///     Checks the execute parameter.
    /// </summary>
    /// <param name="parameter">The execute parameter. Raise an exception if incorrect.
    /// If not needed then no parameter should be passed.</param>
    /// <exception cref="T:Commands.Exceptions.CommandException">
    ///     Parameter is incorrect.
    /// </exception>
    protected override bool CheckExecuteParameter(object parameter)
    {
        // The same check is repeated at execution, because the controller can change between
        // CanExecute and Execute.
        var currentController = IoControllerHelper.GetCurrentIoController(SolutionGraph, ProductService, IoDevice);
        return currentController != NewController;
    }

    /// <summary>
    ///     Executes this command, performing the actions necessary that defines this command.
    /// </summary>
    /// <returns>
    ///     Returns a CommandResult if the command executes successfully, otherwise null.
    /// </returns>
    /// <exception cref="T:Base.Prism.SelectionTool.CommandException">When the command fails, an exception is thrown.</exception>
    protected override CommandResult ExecuteInternal(object parameter)
    {
        // The helper fills this set with whatever it changes, so the facts hold only the elements
        // that were really touched.
        var updatedFacts = new HashSet<object>();

        NetsHelper.UpdateIoDeviceControllerRelation(
            IoDevice,
            NewController,
            SolutionGraph,
            ProductService,
            LocaleAppComponent,
            updatedFacts);

        return new CommandResult
        {
            TransactionContext = new TransactionContext(CommandActionContext),
            Facts = updatedFacts
        };
    }
    #endregion
}
