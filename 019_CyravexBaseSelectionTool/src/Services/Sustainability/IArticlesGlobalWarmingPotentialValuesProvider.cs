/*
 * Declares a lookup that turns a sequence of articles into a list of global warming potential
 * entries.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public interface IArticlesGlobalWarmingPotentialValuesProvider
{
    List<ArticleGlobalWarmingPotential> GetArticlesGlobalWarmingPotentials(
        IEnumerable<Article> articles);
}
