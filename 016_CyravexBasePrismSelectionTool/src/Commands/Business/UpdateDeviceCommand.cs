/*
 * Applies one batch of edits to a device given at construction. Callers fill the article and
 * property collections, and execution removes articles, adds articles, removes properties, sets
 * properties, then stamps the device's last write time. The result carries a transaction context
 * named SGA.DeviceUpdate with the device as its only fact. Both the executability and parameter
 * checks return true, so with every collection empty, execution only updates the timestamp.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public sealed class UpdateDeviceCommand(Device device) : BusinessCommand
{
    public IEnumerable<ArticleMetaInfo> ArticlesToAdd { get; set; } = [];

    public IEnumerable<Article> ArticlesToRemove { get; set; } = [];

    /// <summary>
    /// Get-only, so callers add entries to this dictionary instead of replacing it.
    /// </summary>
    public IDictionary<string, object> DevicePropertiesToSet { get; } = new Dictionary<string, object>();

    public IEnumerable<string> DevicePropertiesToRemove { get; set; } = [];

    public Device Device { get; } = device;

    protected override string CommandActionContext => "UpdateDevice";

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object? parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object? parameter)
    {
        return true;
    }

    protected override CommandResult ExecuteInternal(object? parameter)
    {
        UpdateArticles();
        UpdateDeviceProperties();

        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Device);
        var transactionContext = new TransactionContext("SGA.DeviceUpdate");

        return new CommandResult
               {
                   TransactionContext = transactionContext,
                   Facts = [Device]
               };
    }

    private void UpdateDeviceProperties()
    {
        foreach (var propertyToRemove in DevicePropertiesToRemove)
            Device.RemoveProperty(propertyToRemove);

        // Setting runs after removing, so a name present in both collections ends up set to the
        // new value rather than removed.
        foreach (var (propertyName, propertyValue) in DevicePropertiesToSet)
            Device.SetProperty(propertyName, propertyValue, true);
    }

    private void UpdateArticles()
    {
        // One modifier serves both removal and addition.
        var deviceModifier = DeviceFactoryService.GetDeviceModifier(SolutionGraph, Device);

        RemoveArticles(deviceModifier);
        AddArticles(deviceModifier);
    }

    private void RemoveArticles(IDeviceModifier deviceModifier)
    {
        foreach (var article in ArticlesToRemove)
            deviceModifier.Remove(article);
    }

    private void AddArticles(IDeviceModifier deviceModifier)
    {
        // Each entry is added Multiplier times as separate articles, each with its own accessories
        // and properties; a Multiplier of 3 yields three articles, and 0 or less yields none.
        foreach (var articleMetaInfo in ArticlesToAdd)
            for (var i = 0; i < articleMetaInfo.Multiplier; i++)
            {
                // A null accessory list is passed on as an empty collection.
                var addedArticle = deviceModifier.AddArticleWithAccessories(articleMetaInfo.Mlfb, articleMetaInfo.Accessories ?? []);
                foreach (var (propertyName, propertyValue) in articleMetaInfo.Properties)
                    addedArticle.SetProperty(propertyName, propertyValue, true);
            }
    }
}
