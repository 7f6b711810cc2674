/*
 * Reacts to input elements being removed and flags a removed article that an article option value
 * still links to through a shared edge. When1 walks the removal facts and finds the first such
 * article. It looks up the option owning the value and that option's group in the global product
 * graph and stores article, group, option and value as a tuple. Then1 reports each tuple as a
 * violation on the article, naming the option and group.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.XGraph;
using System.Linq;

namespace Cyravex.Business.ProductDefinition.Rules.Articles
{
    public class ArticleIsPartOfArticleOptionRule : BaseBusinessRule
    {
        public override void Then1()
        {
            foreach (IWhenResult whenResult in WhenResults)
            {
                if (whenResult.Object is System.Tuple<Article, Group, Option, ArticleOptionValue> result)
                {
                    RuleConstraintViolation pp = new RuleConstraintViolation(result.Item1, this);
                    // Arguments are option name first, then group name; the article is the
                    // violation's subject rather than an argument.
                    pp.InvolvedObjects = new object[] { result.Item3.Name, result.Item2.Name };
                    ConstraintViolations.Add(pp);
                }
            }
        }

        public override bool When1()
        {
            // Each fact carries one removed input element; elements that are not Articles are
            // ignored below.
            var resolve = FactLocator.Resolve<ObjectRemoveFact<InputElement>>(this);
            IProductDefinitionGraph product = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

            foreach (var o in resolve)
            {
                {
                    if (o.Object is Article article)
                    {
                        {
                            // A Shared edge from an ArticleOptionValue means the article is still
                            // in use by an option list; only the first such edge counts.
                            IXEdge? edge = article.Edges.FirstOrDefault(e => e.Source is ArticleOptionValue && e.Aggregation == AggregationType.Shared);
                            if (edge is not null)
                            {
                                if (edge.Source is ArticleOptionValue aov)
                                {
                                    {
                                        // The option is found from the value, then the group from
                                        // the option, so both come from the same graph.
                                        ListOptionBase op = product.GetOption(aov);
                                        Group grp = product.GetGroup(op);

                                        System.Tuple<Article, Group, Option, ArticleOptionValue> result = new System.Tuple<Article, Group, Option, ArticleOptionValue>(article, grp, op, aov);
                                        WhenResults.Add(new RuleConstraint(result, this));
                                        // Stops at the first match, so even when several removed
                                        // articles are still referenced, one run reports only one.
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no removed article is still referenced, including when there are no
            // removal facts at all.
            return false;
        }
    }
}
