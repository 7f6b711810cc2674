/*
 * Groups the articles ordered under one Mlfb and totals their quantities for display.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public class OrderedArticleViewModel : ViewModelBase
    {
        public OrderedArticleViewModel(string mlfb, IEnumerable<IArticle> articles)
        {
            Mlfb = mlfb;
            Articles = articles;
        }

        /// <summary>
        /// Each article counts with its proposed order quantity, or as 1 when that quantity is zero
        /// or negative; for example, quantities 2, 0 and 5 give 8.
        /// </summary>
        public int ArticleCount =>
            !Articles.Any() ? 0 : Articles.Sum(article => article.ProposedOrderQuantity > 0 ? article.ProposedOrderQuantity : 1);

        public IEnumerable<IArticle> Articles { get; }

        public string Mlfb { get; }
    }
}
