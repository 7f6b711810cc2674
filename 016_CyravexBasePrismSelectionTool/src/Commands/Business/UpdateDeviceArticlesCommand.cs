/*
 * Runs the inherited article update for the device, calls the OnArticlesUpdated hook, then stamps
 * the device's last write time and returns a result whose transaction context is named by
 * ArticlesUpdate and whose only fact is the device.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// This command updates the articles of a device and the device itself.
/// </summary>
public class UpdateDeviceArticlesCommand : UpdateArticlesCommand
{
    public const string ArticlesUpdate = "SGA.ArticlesUpdate";

    protected override string CommandActionContext => "UpdateDevice.ArticlesByMlfbs";

    protected override CommandResult ExecuteInternal(object? parameter)
    {
        UpdateArticles();

        OnArticlesUpdated();

        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Device);
        var transactionContext = new TransactionContext(ArticlesUpdate);
        return new CommandResult { TransactionContext = transactionContext, Facts = [Device] };
    }

    /// <summary>
    /// Empty here, so nothing runs between the article update and the timestamp.
    /// </summary>
    protected override void OnArticlesUpdated()
    {
    }
}
