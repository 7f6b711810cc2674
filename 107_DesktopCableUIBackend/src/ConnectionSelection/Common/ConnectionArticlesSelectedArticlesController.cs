/*
 * Exposes the articles currently selected for a connection. The controller bundles the
 * pre-selection, cable and additional article lists from the article provider into one
 * ConnectionArticles value. It lets the user remove an additional article, after which the dialog
 * update provider is notified. It keeps no state of its own beyond the two providers.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionArticlesSelectedArticlesController : IConnectionArticlesSelectedArticlesController
    {
        public ICableArticlesProvider CableArticlesProvider { get; }

        public IDialogUpdateProvider DialogUpdateProvider { get; }

        public ConnectionArticlesSelectedArticlesController(ICableArticlesProvider cableArticlesProvider,
            IDialogUpdateProvider dialogUpdateProvider)
        {
            Precondition.IsNotNull(cableArticlesProvider, nameof(cableArticlesProvider));
            Precondition.IsNotNull(dialogUpdateProvider, nameof(dialogUpdateProvider));

            CableArticlesProvider = cableArticlesProvider;
            DialogUpdateProvider = dialogUpdateProvider;
        }

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        /// <summary>
        /// Removal happens before HandleUserInput so that event handlers see the list without the
        /// article.
        /// </summary>
        public void RemoveAdditionalArticle(CableArticleInformation connectionArticle)
        {
            CableArticlesProvider.RemoveAdditionalArticle(connectionArticle);
            DialogUpdateProvider.HandleUserInput();
        }

        /// <summary>
        /// A new ConnectionArticles is built on every call from the provider's current lists, in
        /// the order pre-selection, cable, additional.
        /// </summary>
        public ConnectionArticles GetActualConnectionArticles()
        {
            return new ConnectionArticles(CableArticlesProvider.GetPreSelectionArticles(),
                CableArticlesProvider.GetCableArticles(), CableArticlesProvider.GetAdditionalArticles());
        }

        public void UpdateContent()
        {
        }
    }
}
