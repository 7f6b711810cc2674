// ResultArticleOption, ResultGroupOption: the entries of a result tree, an article or a headed group, each with its
// nested entries (missing from the first commit).
using Cyravex.Base.SelectionEngine.Options.Text;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Options.Article.Results;

/// <summary>
/// An article entry of a result tree; its parts are the article and then its nested entries, in the
/// order ResolveParts yields them.
/// </summary>
public class ResultArticleOption : CompositeOption, IArticleResultListItemOption
{
    public ResultArticleOption(ArticleOption article)
    {
        // A null article is replaced by an empty ArticleOption, so Article is never null and
        // ResolveParts never yields a null part for it.
        Article = article ?? new ArticleOption();
    }

    public ArticleOption Article { get; }

    public ListOption<IArticleResultListItemOption> Children { get; } = new();

    protected override IEnumerable<IConfigurationPart> ResolveParts()
    {
        yield return Article;
        yield return Children;
    }
}

/// <summary>
/// A headed group entry; since both entry kinds hold Children of IArticleResultListItemOption,
/// groups and articles can nest inside each other at any depth.
/// </summary>
public class ResultGroupOption : CompositeOption, IArticleResultListItemOption
{
    public ResultGroupOption(string groupHeader)
    {
        GroupHeader = new StringOption(groupHeader);
    }

    public StringOption GroupHeader { get; }

    public ListOption<IArticleResultListItemOption> Children { get; } = new();

    /// <summary>
    /// The header comes before the nested entries.
    /// </summary>
    protected override IEnumerable<IConfigurationPart> ResolveParts()
    {
        yield return GroupHeader;
        yield return Children;
    }
}
