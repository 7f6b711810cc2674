using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     The command to update the identifiables of a device.
/// </summary>
public abstract class UpdateArticlesCommand : BusinessCommand
{
    #region Constants

    /// <summary>
    /// The create articles action context.
    /// </summary>
    public const string ArticlesCreate = "SGA.ArticlesCreate";

    #endregion

    #region Overrides

    /// <summary>
    ///     Should be overridden to perform actions such as resetting values after the articles were updated.
    /// </summary>
    protected abstract void OnArticlesUpdated();

    /// <summary>
    ///     Context for command transaction.
    /// </summary>
    /// <value>
    ///     The command action context.
    /// </value>
    protected override string CommandActionContext => "CreateButton.ArticlesByMlfbs";

    /// <summary>
    /// Gets or sets the device.
    /// </summary>
    /// <value>
    /// The device.
    /// </value>
    public Device Device { get; set; }

    /// <summary>
    ///     The mlfb and their corresponding quantity needed.
    /// </summary>
    public IEnumerable<Tuple<string, int>> Mlfbs { get; set; }

    /// <summary>
    ///     The already existing device mlfbs where the mlfb is in the mlfb list.
    /// </summary>
    public IEnumerable<string> MlfbsToKeep { get; set; }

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
    protected override bool CanExecuteInternal(object? parameter) => true;

    /// <summary>
    ///     Checks the execute parameter.
    /// </summary>
    /// <param name="parameter">The execute parameter. Raise an exception if incorrect.
    /// If not needed then no parameter should be passed.</param>
    /// <exception cref="T:Commands.Exceptions.CommandException">
    ///     Parameter is incorrect.
    /// </exception>
    protected override bool CheckExecuteParameter(object? parameter)
    {
        // Only Device and Mlfbs are required; these checks fail with a CommandException rather
        // than returning false.
        if (Device is null)
        {
            throw new CommandException("Device not set as command property");
        }

        if (Mlfbs is null)
        {
            throw new CommandException("mlfbs is null.");
        }

        return true;
    }

    /// <summary>
    ///     Executes this command, performing the actions necessary that defines this command.
    /// </summary>
    /// <returns>
    ///     Returns a CommandResult if the command executes successfully, otherwise null.
    /// </returns>
    /// <exception cref="T:Base.Prism.SelectionTool.CommandException">When the command fails, an exception is thrown.</exception>
    protected override CommandResult ExecuteInternal(object? parameter)
    {
        // The order matters: the subclass hook runs after the articles exist, and the write time
        // is updated last so it covers both steps.
        UpdateArticles();
        OnArticlesUpdated();
        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Device);

        var transactionContext = new TransactionContext(ArticlesCreate);
        var result = new CommandResult
        {
            TransactionContext = transactionContext,
            Facts = new object[] { Device }
        };
        return result;
    }

    #endregion

    #region Methods

    /// <summary>
    ///     Updates the articles of the device.
    /// </summary>
    protected void UpdateArticles()
    {
        // Each (mlfb, quantity) pair is expanded into that many entries, e.g. ("A", 2), ("B", 1)
        // gives A, A, B; a quantity of 0 adds nothing, and a negative quantity makes
        // Enumerable.Repeat throw.
        var mlfbsToCreate = Mlfbs.SelectMany(tuple => Enumerable.Repeat(tuple.Item1, tuple.Item2));
        // MlfbsToKeep is optional; null is treated as keeping nothing.
        var mlfbsToKeep = MlfbsToKeep ?? Enumerable.Empty<string>();

        UpdateArticlesHelper.UpdateArticles(SolutionGraph, ProductService, Device, mlfbsToCreate, mlfbsToKeep);
    }

    #endregion
}
