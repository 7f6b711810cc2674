/*
 * Flags an article whose Delivery flag is off even though an article option value links to it
 * through a shared edge, so the article sits in an option list. When1 scans the articles and
 * resolves the option and group that own that value from the product graph. It stores them as a
 * tuple in WhenResults, and Then1 turns each tuple into a violation on the article, naming the
 * article, group and option.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Graph;
using Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Rules.Articles
{
    public class ArticleInOptionListWithoutDeliveryFlagRule : BaseBusinessRule
    {
        public override void Then1()
        {
            foreach (IWhenResult whenResult in WhenResults)
            {
                // Only entries of this exact tuple shape are reported; anything else in
                // WhenResults is skipped.
                if (whenResult.Object is Tuple<Article, Group, Option, ArticleOptionValue> tuple)
                {
                    RuleConstraintViolation pp = new RuleConstraintViolation(tuple.Item1, this);
                    // Message arguments are ordered article name, group name, option name; the
                    // option value itself is not passed on.
                    pp.InvolvedObjects = new object[] { tuple.Item1.Name, tuple.Item2.Name, tuple.Item3.Name };
                    ConstraintViolations.Add(pp);
                }
            }
        }

        public override bool When1()
        {
            IProductDefinitionGraph product = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

            // Only the first ObjectsFact<Article> resolved for this rule is examined; with none,
            // the rule does not fire.
            ObjectsFact<Article>? articles = FactLocator.Resolve<ObjectsFact<Article>>(this).FirstOrDefault();

            if (articles is null)
                return false;

            foreach (Article article in articles.Objects.OfType<Article>())
            {
                if (!article.Delivery)
                {
                    // An incoming Shared edge whose source is an ArticleOptionValue marks list
                    // membership; only the first such edge is used.
                    IXEdge? edge = article.Edges.FirstOrDefault(e => e.Source is ArticleOptionValue && e.Aggregation == AggregationType.Shared);
                    if (edge is not null)
                    {
                        if (edge.Source is ArticleOptionValue aov)
                        {
                            {
                                ListOptionBase op = product.GetOption(aov);
                                Group grp = product.GetGroup(op);
                                Tuple<Article, Group, Option, ArticleOptionValue> result = new Tuple<Article, Group, Option, ArticleOptionValue>(article, grp, op, aov);
                                WhenResults.Add(new RuleConstraint(result, this));
                                // Returning here stops at the first offending article, so one run
                                // records at most one result.
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
