/*
 * Adds an article, identified by its Mlfb string, to a free slot of a target device and then opens
 * the configurator for that device. The constructor resolves a device modifier from SolutionGraph
 * and TargetDevice, and SetFactory resolves it again. The can-execute checks and ExecuteInternal
 * both work through that modifier. A successful run adds default accessories when the article sits
 * in a slot, refreshes the device's last write time, and returns a transaction context built from
 * a created and a removed message for the new article.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class AddArticleToDeviceCommand : BusinessCommand
{
    private const string CreateArticle = "SGA.ArticlesCreate";
    private IDeviceModifier _factory;
    public readonly string ArticleMlfb;
    public readonly Device TargetDevice;

    public AddArticleToDeviceCommand()
    {
    }

    /// <summary>
    /// Resolves the modifier here, so SolutionGraph must already be usable; the parameterless
    /// constructor leaves _factory null until SetFactory runs.
    /// </summary>
    public AddArticleToDeviceCommand(Device targetDevice, string articleMlfb)
    {
        TargetDevice = targetDevice;
        ArticleMlfb = articleMlfb;
        _factory = DeviceFactoryService.GetDeviceModifier(SolutionGraph, TargetDevice);
    }

    protected override string CommandActionContext => CreateArticle;

    protected override void ActionAfterTransactionContextAction()
    {
        var productAppService = ServiceLocator.GetInstance<IProductApplicationService>();
        GoToAppModuleHelper.GoToConfigurator(this, TargetDevice, SolutionGraph,
            productAppService, StateMachineClientBusiness, StateMachineClientApplication);
    }

    protected override bool CanExecuteInternal(object parameter)
    {
        // CheckExecuteParameter runs first, so CanAddArticle is only reached once _factory is
        // known to be non-null.
        return CheckExecuteParameter(parameter) && _factory.CanAddArticle(ArticleMlfb);
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        return _factory != null && !string.IsNullOrEmpty(ArticleMlfb);
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        var articleId = _factory.AddArticleToAnySlot(ArticleMlfb);

        // A null id means no slot took the article; the empty result carries no facts and no
        // transaction context.
        if (articleId == null) return new CommandResult();
        
        if (SolutionGraph.GetSlot(articleId) != null) _factory.AddDefaultAccessories(articleId);

        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, TargetDevice);
        var transactionContext = new TransactionContext(CreateArticle,
            new ArticleCreatedMessage(this, articleId),
            new ArticleRemovedMessage(this, articleId));

        return new CommandResult
        {
            Facts = new[]
            {
                TargetDevice
            },
            TransactionContext = transactionContext
        };
    }

    public void SetFactory()
    {
        _factory = DeviceFactoryService.GetDeviceModifier(SolutionGraph, TargetDevice);
    }
}
