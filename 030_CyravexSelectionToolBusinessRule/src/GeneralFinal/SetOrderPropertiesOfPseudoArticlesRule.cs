/*
 * Gives each pseudo article in the solution graph dummy order properties. All of the work happens
 * in When, which returns true whenever the base check passes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class SetOrderPropertiesOfPseudoArticlesRule : BaseRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            var articles = SolutionGraph.GetIdentifiables<Article>();

            foreach (Article article in articles)
            {
                if (this.IsPseudoArticle(article))
                    RuleHelper.SetDummyProperties(article);                
            }

            return true;
        }

        /// <summary>
        /// An article counts as pseudo when its Mlfb is in the PseudoArticle group or its device
        /// has NotOrderable true. A missing device or key yields false through the null-conditional
        /// comparison.
        /// </summary>
        private bool IsPseudoArticle(Article article)
        {
            if (ProductService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle"))
                return true;
            
            if (SolutionGraph.GetDevice(article)?.GetKeyValueAsBool("NotOrderable") == true)
                return true;

            return false;
        }
    }
}
