/*
 * Creates connection-articles controllers. The factory holds the two sub-controller factories and
 * the shared database adapter and globalization service from construction. Create adds the
 * per-dialog article, hint and dialog update providers. Each call produces a new controller, and
 * that controller builds its own fresh pair of sub-controllers.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionArticlesControllerFactory : IConnectionArticlesControllerFactory
    {
        public IConnectionArticlesSelectedArticlesControllerFactory ConnectionArticlesSelectedArticlesControllerFactory { get; }
        public IConnectionArticlesAddAdditionalArticlesControllerFactory ConnectionArticlesAddAdditionalArticlesControllerFactory { get; }
        public IDBAdapterForCables DbAdapterForCables { get; }
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// The dependencies are stored without checks, and the controller constructor only checks
        /// the database adapter and globalization among them.
        /// </summary>
        public ConnectionArticlesControllerFactory(IConnectionArticlesSelectedArticlesControllerFactory connectionArticlesSelectedArticlesControllerFactory,
            IConnectionArticlesAddAdditionalArticlesControllerFactory connectionArticlesAddAdditionalArticlesControllerFactory,
            IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
        {
            ConnectionArticlesSelectedArticlesControllerFactory = connectionArticlesSelectedArticlesControllerFactory;
            ConnectionArticlesAddAdditionalArticlesControllerFactory = connectionArticlesAddAdditionalArticlesControllerFactory;
            DbAdapterForCables = dbAdapterForCables;
            Globalization = globalization;
        }

        /// <summary>
        /// Callers that need the two sub-controllers to share state must pass the same provider
        /// instances they use elsewhere in the dialog.
        /// </summary>
        public IConnectionArticlesController Create(ICableArticlesProvider cableArticlesProvider,
            IHintMessagesProvider hintMessagesProvider, IDialogUpdateProvider dialogUpdateProvider)
        {
            return new ConnectionArticlesController(ConnectionArticlesSelectedArticlesControllerFactory,
                ConnectionArticlesAddAdditionalArticlesControllerFactory, cableArticlesProvider, hintMessagesProvider,
                dialogUpdateProvider, DbAdapterForCables, Globalization);
        }
    }
}
