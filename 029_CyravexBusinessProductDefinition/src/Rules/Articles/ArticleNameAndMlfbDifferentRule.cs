/*
 * Checks that each article's Name equals its DefaultMlfb. When1 records every article where they
 * differ, and Then1 reports each one with both values.
 */
using System.Linq;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule.Fact;
using Cyravex.Rule;

namespace Cyravex.Business.ProductDefinition.Rules.Articles
{
    public class ArticleNameAndMlfbDifferentRule : BaseBusinessRule
    {
        public override void Then1()
        {
            foreach (IWhenResult whenResult in WhenResults)
            {
                if (whenResult.Object is Article article)
                {
                    RuleConstraintViolation pp = new RuleConstraintViolation(article, this);
                    pp.InvolvedObjects = new object[] { article.DefaultMlfb, article.Name };
                    ConstraintViolations.Add(pp);
                }
            }
        }

        public override bool When1()
        {
            // Only the first resolved ObjectsFact<Article> is checked; without one the rule does
            // not fire.
            ObjectsFact<Article>? arts = FactLocator.Resolve<ObjectsFact<Article>>(this).ToList().FirstOrDefault();

            if (arts is null)
                return false;

            foreach (Article article in arts.Objects)
            {
                // For example, Name "A1" with DefaultMlfb "A2" is recorded, while equal values are
                // not.
                if (article.Name != article.DefaultMlfb)
                    WhenResults.Add(new RuleConstraint(article, this));
            }

            // Fires when WhenResults holds any entry after the loop.
            if (WhenResults.Any())
                return true;

            return false;
        }
    }
}
