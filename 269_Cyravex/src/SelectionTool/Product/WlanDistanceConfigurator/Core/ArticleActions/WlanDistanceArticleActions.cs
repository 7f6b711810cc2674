// WlanDistanceArticleActions: base of the distance calculator's article actions (devices, antennas, cables); hands the order list only real articles.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.ArticleActions;

/// <summary>
/// The actions may name no article (null) or a zero amount, e.g. when no terminating resistor fits;
/// such entries are not handed on to the order list.
/// </summary>
internal abstract class WlanDistanceArticleActions : IArticleAction
{
    public abstract IEnumerable<Tuple<string?, int>> GetArticles(IGraph model);

    IEnumerable<Tuple<string, int>> IArticleAction.GetArticles(IGraph model)
    {
        return GetArticles(model)
            .Where(article => !string.IsNullOrEmpty(article.Item1) && article.Item2 > 0)
            .Select(article => Tuple.Create(article.Item1!, article.Item2));
    }
}
