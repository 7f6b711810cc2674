/*
 * Creates additional-articles controllers. The factory keeps the cable database adapter and
 * globalization service that every controller shares. Each Create call pairs them with the article
 * provider and dialog update provider passed in for that dialog.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class
        ConnectionArticlesAddAdditionalArticlesControllerFactory : IConnectionArticlesAddAdditionalArticlesControllerFactory
    {
        public IDBAdapterForCables DbAdapterForCables { get; }
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Nothing is null-checked here; the stored values reach the controller constructor on
        /// Create, where its Precondition checks run.
        /// </summary>
        public ConnectionArticlesAddAdditionalArticlesControllerFactory(IDBAdapterForCables dbAdapterForCables,
            ISizerGlobalization globalization)
        {
            DbAdapterForCables = dbAdapterForCables;
            Globalization = globalization;
        }

        /// <summary>
        /// Each call returns a new controller with its own empty catalogue cache, so the catalogue
        /// is loaded again per created controller.
        /// </summary>
        public IConnectionArticlesAddAdditionalArticlesController Create(ICableArticlesProvider cableArticlesProvider,
            IDialogUpdateProvider dialogUpdateProvider)
        {
            return new ConnectionArticlesAddAdditionalArticlesController(cableArticlesProvider, dialogUpdateProvider, DbAdapterForCables,
                Globalization);
        }
    }
}
