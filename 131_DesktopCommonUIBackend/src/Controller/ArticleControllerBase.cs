/*
 * Builds a text summary of the adapter's articles and publishes it through two read-only
 * properties and the ArticlesChanged event. Subclasses supply Initialize and Deinitialize and
 * decide when to call UpdateCompleteProductArticlesInformations. The article string comes from the
 * GetArticlesAsString extension. Nothing is updated or raised while the adapter is null.
 */
using System;
using System.Linq;
using System.Text;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.UI.Backend.Controller
{
    public abstract class ArticleControllerBase<TAdapter> : IController where TAdapter : IHasArticles
    {
        protected readonly TAdapter _adapter;

        public event EventHandler ArticlesChanged;

        /// <summary>
        /// Gets the product articles.
        /// </summary>
        public string Articles { get; private set; }

        /// <summary>
        /// Gets the product articles information.
        /// </summary>
        public ProductArticlesInformation ArticlesInfo { get; private set; }

        protected ArticleControllerBase(TAdapter adapter)
        {
            _adapter = adapter;
        }

        public abstract void Deinitialize();

        public abstract void Initialize();

        public virtual void UpdateCompleteProductArticlesInformations()
        {
            var builder = new StringBuilder();

            if (_adapter != null)
            {
                // When GetArticles returns null, articles is null too, and the next call still
                // works because GetArticlesAsString returns an empty string for null input.
                var articles = _adapter.GetArticles()?.ToList();
                builder.Append(articles.GetArticlesAsString());

                // The manufacturer comes from the first primary article, or is null if there is
                // none. The text is the article string with edge newlines trimmed: "\n#P#A\n#S#B"
                // becomes "#P#A\n#S#B", while Articles keeps the leading newline.
                var productArticlesInformation = new ProductArticlesInformation(
                    articles?.FirstOrDefault(p => p.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct)?.ManufacturerName,
                    string.Empty,
                    new[] { new ArticleInformation(string.Empty, builder.ToString().Trim('\n')) }
                );

                ArticlesInfo = productArticlesInformation;
                Articles = builder.ToString();

                ArticlesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
