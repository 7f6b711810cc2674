/*
 * Backs the dialog part where users add free additional articles. The controller loads the
 * catalogue of additional cable articles from the cable database once, translating each text and
 * hyphenating each order number, and hands callers that cached list. Adding an article writes it
 * into the shared article provider and then tells the dialog update provider that input changed.
 * UpdateContent must run before GetAllAvailableCableAddArticles returns anything.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionArticlesAddAdditionalArticlesController : IConnectionArticlesAddAdditionalArticlesController
    {
        public ICableArticlesProvider CableArticlesProvider { get; }

        public IDialogUpdateProvider DialogUpdateProvider { get; }

        /// <summary>
        /// The catalogue cache is filled only by UpdateContent, and callers of
        /// GetAllAvailableCableAddArticles get this same list instance.
        /// </summary>
        public List<CableAddArticle> AllAvailableCableAddArticles { get; } = new List<CableAddArticle>();

        public IDBAdapterForCables DbAdapterForCables { get; }

        public ISizerGlobalization Globalization { get; }

        public ConnectionArticlesAddAdditionalArticlesController(ICableArticlesProvider cableArticlesProvider,
            IDialogUpdateProvider dialogUpdateProvider, IDBAdapterForCables dbAdapterForCables,
            ISizerGlobalization globalization)
        {
            Precondition.IsNotNull(cableArticlesProvider, nameof(cableArticlesProvider));
            Precondition.IsNotNull(dialogUpdateProvider, nameof(dialogUpdateProvider));
            Precondition.IsNotNull(dbAdapterForCables, nameof(dbAdapterForCables));
            Precondition.IsNotNull(globalization, nameof(globalization));

            CableArticlesProvider = cableArticlesProvider;
            DialogUpdateProvider = dialogUpdateProvider;
            DbAdapterForCables = dbAdapterForCables;
            Globalization = globalization;
        }

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        /// <summary>
        /// The provider is changed first so that handlers run by HandleUserInput already see the
        /// new article.
        /// </summary>
        public void AddAdditionalArticle(string orderNumber, string description)
        {
            CableArticlesProvider.AddAdditionalArticle(orderNumber, description);
            DialogUpdateProvider.HandleUserInput();
        }

        public List<CableAddArticle> GetAllAvailableCableAddArticles()
        {
            return AllAvailableCableAddArticles;
        }

        public void UpdateContent()
        {
            // The catalogue is loaded at most once per controller: any entry stops a reload, so
            // later language changes do not retranslate it. If the database returns no articles,
            // the load is retried on every call.
            if (AllAvailableCableAddArticles.Any()) return;

            foreach (var cableAdditionalArticle in DbAdapterForCables.GetCableAdditionalArticles())
            {
                // The translation is taken at load time and stored in the CableAddArticle, and the
                // order number is stored hyphenated rather than as read.
                string translation = Globalization.GetTranslatedText(cableAdditionalArticle.ArticleText, true);
                AllAvailableCableAddArticles.Add(new CableAddArticle(cableAdditionalArticle.CableAddArticleType,
                    ArticleWithQuantity.AddHyphens(cableAdditionalArticle.OrderNumber),
                    cableAdditionalArticle.IsSiemens, cableAdditionalArticle.Manufacturer,
                    translation));
            }
        }
    }
}
