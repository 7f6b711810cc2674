using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Command to update the configured IPC mlfb and the properties of a given article.
/// </summary>
/// <seealso cref="T:Commands.Business.BusinessCommand" />
public class UpdateConfiguredIpcMlfbCommand : UpdateIdentifiablePropertiesCommand
{
    #region Constants

    /// <summary>
    /// Constant update configured IPC Mlfb command.
    /// </summary>
    private const string UpdateConfiguredIpcMlfb = "SGA.UpdateConfiguredIpcMlfbCommand";

    #endregion

    #region Fields

    /// <summary>
    /// The Ipc Service.
    /// </summary>
    private IIpcService _ipcService;

    #endregion

    #region Properties

    /// <summary>
    ///     Gets the article.
    /// </summary>
    /// <value>
    ///     The article.
    /// </value>
    /// <exception cref="T:System.NullReferenceException">article</exception>
    private Article Article
    {
        get
        {
            // Any identifiable that is not an Article, including null, fails here with a
            // NullReferenceException rather than a CommandException.
            if (Identifiable is not Article article)
            {
                throw new NullReferenceException("article");
            }

            return article;
        }
    }

    /// <summary>
    ///     Context for command transaction.
    /// </summary>
    /// <value>
    ///     The command action context.
    /// </value>
    protected override string CommandActionContext => "Update.ConfiguredIpcMlfbProperties";

    /// <summary>
    ///     The ipc service.
    /// </summary>
    private IIpcService IpcService => _ipcService ??= ServiceLocator.GetInstance<IIpcService>();

    /// <summary>
    ///     Gets or sets Mlfb for update.
    /// </summary>
    public string Mlfb { get; set; }

    /// <summary>
    ///     Gets or sets ProductDefinitionGraph for get updated SelectionData from selection engine.
    /// </summary>
    public IXGraph ProductDefinitionGraph { get; set; }

    #endregion

    #region Command logic overrides

    /// <summary>
    ///     Defines if the command can be executed.
    /// </summary>
    /// <param name="parameter">The parameter for a command.</param>
    /// <returns></returns>
    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    /// <summary>
    ///     Check if passed parameter is valid for the command.
    /// </summary>
    /// <param name="parameter">Command parameter.</param>
    /// <exception cref="T:Commands.Exceptions.CommandException">Thrown when a command parameter is invalid.</exception>
    protected override bool CheckExecuteParameter(object parameter)
    {
        // The base checks run first; Mlfb may be empty but not null.
        base.CheckExecuteParameter(parameter);

        if (null == Mlfb)
        {
            throw new CommandException("Mlfb not set as command property");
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
    protected override CommandResult ExecuteInternal(object parameter)
    {
        // Properties are changed before the order number is set, and network interfaces are
        // refreshed after both, so the interfaces match the final article.
        AddProperties();

        RemoveProperties();

        UpdateConfiguredMlfb();

        IpcService.UpdateNetworkInterfaces(SolutionGraph, Article);

        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Identifiable);

        var transactionContext = new TransactionContext(UpdateConfiguredIpcMlfb);
        var result = new CommandResult
        {
            TransactionContext = transactionContext,
            Facts = new[] { Identifiable, SolutionGraph.GetDevice(Identifiable) }
        };
        return result;
    }

    #endregion

    #region Methods

    private void UpdateConfiguredMlfb()
    {
        Article.Mlfb = Mlfb;
    }

    #endregion
}
