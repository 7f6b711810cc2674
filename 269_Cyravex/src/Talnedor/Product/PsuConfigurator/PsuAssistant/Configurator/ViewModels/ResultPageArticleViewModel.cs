using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels
{
    /// <summary>
    /// Represents an article with amount for display on the result page
    /// </summary>
    internal class ResultPageArticleViewModel : ViewModelBase
    {
        /// <summary>
        /// Count is the number of identical articles to show next to the article, not a count of
        /// distinct articles.
        /// </summary>
        public ResultPageArticleViewModel(Article article, int count)
        {
            this.Article = article;
            this.Count = count;
        }

        public Article Article { get; }

        public int Count { get; }
    }
}
