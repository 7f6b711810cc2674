/*
 * Flags articles whose Name differs from DefaultMlfb and, in the repair step, overwrites each
 * flagged name with DefaultMlfb after logging the old and new value. When1 fills WhenResults with
 * one constraint per mismatched article and Then1 reads those constraints back, so Then1 depends
 * on When1 having run first.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Articles;

public class ArticleNameAndMlfbAutoRule : BaseRule
{
    public override bool When1()
    {
        // Only the first resolved Article fact is checked; if none is resolved, nothing is flagged
        // and the rule reports false.
        var articlesFact = FactLocator.Resolve<ObjectsFact<Article>>(this).ToList().FirstOrDefault();
        if (articlesFact == null)
            return false;

        foreach (var article in articlesFact.Objects)
        {
            // The article is flagged if its name differs from DefaultMlfb. The repair sets the
            // name to DefaultMlfb, so a repaired article is not flagged again.
            if (article.Name != article.DefaultMlfb)
                WhenResults.Add(new RuleConstraint(article, this));
        }

        return WhenResults.Any();
    }


    public override void Then1()
    {
        foreach (var articleWithWrongName in WhenResults
                                            .Select(whenResult => whenResult.Object)
                                            .OfType<Article>())
        {
            // The message is written before the assignment so it still shows the old name.
            GLog.Info(
                this,
                $"Article name fixed for {articleWithWrongName.DefaultMlfb}: '{articleWithWrongName.Name}' => " +
                $"'{articleWithWrongName.DefaultMlfb}'", articleWithWrongName);

            articleWithWrongName.Name = articleWithWrongName.DefaultMlfb;
        }
    }
}
