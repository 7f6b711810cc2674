/*
 * Precomputes lookups between the articles, article options and option values of a product
 * definition graph, so the conditioned action sorter can find the CountArticlesOperand edges that
 * read from any input element. The constructor walks the graph once and fills the dictionaries.
 * Later lookups index into them and throw KeyNotFoundException for elements that were not in the
 * graph at construction. Operands per input element are computed on first request and then cached.
 */
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using IProductDefinitionGraph = Cyravex.Business.ProductDefinition.Model.IProductDefinitionGraph;

namespace Cyravex.Business.ProductDefinition.Helper.ConditionedActionSortingHelper;

internal class SorterCache
{
    private readonly Dictionary<ArticleOption, List<ArticleOptionValue>> _articleOptionToArticleOptionValues;
    private readonly Dictionary<ArticleOption, List<Article>> _articleOptionToArticles;
    private readonly Dictionary<ArticleOptionValue, Article> _articleOptionValueToArticle;
    private readonly Dictionary<ArticleOptionValue, ArticleOption> _articleOptionValueToArticleOption;
    private readonly Dictionary<Article, List<ArticleOptionValue>> _articleToArticleOptionValues;
    private readonly Dictionary<Article, List<CountArticlesOperand>> _articleToCountArticlesOperands;
    /// <summary>
    /// Filled lazily by GetCountArticlesOperandsReadingFrom; the only map not built in the
    /// constructor.
    /// </summary>
    private readonly Dictionary<InputElement, List<CountArticlesOperand>> _inputElementToCountArticlesOperands = [];

    public SorterCache(IProductDefinitionGraph graph)
    {
        List<Article> forDependency = [.. graph.GetArticles()];
        List<ArticleOption> options = [.. graph.GetInputElements<ArticleOption>()];
        List<ArticleOptionValue> optionValues = [.. graph.GetInputElements<ArticleOptionValue>()];

        // Single requires each option value to have exactly one Article edge target and exactly
        // one ArticleOption edge source, otherwise construction throws.
        _articleOptionValueToArticle = optionValues.ToDictionary(
                aov => aov,
                aov => aov.Edges.Select(e => e.Target).OfType<Article>().Single());
        _articleOptionValueToArticleOption = optionValues.ToDictionary(
                aov => aov,
                aov => aov.Edges.Select(e => e.Source).OfType<ArticleOption>().Single());

        _articleToArticleOptionValues = forDependency.ToDictionary(a => a, a => a.Edges.Select(e => e.Source).OfType<ArticleOptionValue>().ToList());
        _articleOptionToArticleOptionValues = options.ToDictionary(ao => ao, ao => ao.Edges.Select(e => e.Target).OfType<ArticleOptionValue>().ToList());
        // These two maps must be built after the ones above, since they call
        // GetArticleOptionValues, GetArticle and GetArticleOption, which read those dictionaries.
        _articleOptionToArticles = options.ToDictionary(ao => ao, ao => GetArticleOptionValues(ao).Select(GetArticle).ToList());
        // For each article this takes the option values feeding it, then their distinct options,
        // then those options' edges that are CountArticlesOperand. For example, article A fed by
        // values v1 and v2 of option O yields O's operands only once.
        _articleToCountArticlesOperands = forDependency.ToDictionary(a => a, a => GetArticleOptionValues(a).Select(GetArticleOption).Distinct().SelectMany(ao=>ao.Edges.OfType<CountArticlesOperand>()).ToList());
    }

    public Article GetArticle(ArticleOptionValue articleOptionValue)
    {
        return _articleOptionValueToArticle[articleOptionValue];
    }

    public ArticleOption GetArticleOption(ArticleOptionValue articleOptionValue)
    {
        return _articleOptionValueToArticleOption[articleOptionValue];
    }

    public IEnumerable<ArticleOptionValue> GetArticleOptionValues(Article article)
    {
        return _articleToArticleOptionValues[article];
    }

    public IEnumerable<ArticleOptionValue> GetArticleOptionValues(ArticleOption articleOption)
    {
        return _articleOptionToArticleOptionValues[articleOption];
    }

    public IEnumerable<Article> GetArticles(ArticleOption articleOption)
    {
        return _articleOptionToArticles[articleOption];
    }

    private IEnumerable<CountArticlesOperand> GetCountArticlesOperands(Article article)
    {
        return _articleToCountArticlesOperands[article];
    }

    public IEnumerable<CountArticlesOperand> GetCountArticlesOperandsReadingFrom(InputElement target)
    {
        // Results are materialized with ToList, so repeated calls for the same element reuse one
        // list.
        if (!_inputElementToCountArticlesOperands.ContainsKey(target))
        {
            _inputElementToCountArticlesOperands[target] = InternalGetCountArticlesOperandsReadingFrom(target).ToList();
        }

        return _inputElementToCountArticlesOperands[target];
    }

    private IEnumerable<CountArticlesOperand> InternalGetCountArticlesOperandsReadingFrom(InputElement target)
    {
        // Other input element types have no article-counting operands.
        if (target is not ArticleOption && target is not ArticleOptionValue && target is not Article)
        {
            return Enumerable.Empty<CountArticlesOperand>();
        }
        else if (null != target as Article)
        {
            return GetCountArticlesOperands((Article)target);
        }
        else
        {
            // An option and any of its values resolve to the same result, covering every article
            // reachable from that option. For example, values v1→A and v2→B give the operands of
            // both A and B.
            ArticleOption ao = target as ArticleOption ?? GetArticleOption((ArticleOptionValue)target);
            return GetArticles(ao).SelectMany(GetCountArticlesOperands);
        }
    }
}
