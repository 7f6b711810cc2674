/*
 * Contract for recording updated device articles in a transaction, given a read-only device and a
 * graph.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.PlugIn.Article;

public interface IUpdateArticleTransactionCode
{
    void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IReadOnlyDevice readOnlyMotor, IGraph graphAccessor);
}
