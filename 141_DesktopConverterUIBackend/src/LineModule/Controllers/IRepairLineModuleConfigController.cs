/*
 * Extends the repair config controller contract with two ways to apply updated device articles
 * when the number of parallel connections changes; the second also takes an IGraph.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public interface IRepairLineModuleConfigController : IRepairConfigController
{
    void SetUpdatedArticlesOnParallelChange(IReadOnlyList<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections);
    void SetUpdatedArticlesOnParallelChangeInTransaction(IGraph graph, IReadOnlyList<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections);
}
