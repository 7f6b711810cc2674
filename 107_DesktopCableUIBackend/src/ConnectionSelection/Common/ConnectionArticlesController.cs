/*
 * Composes the connection-articles part of a dialog from two sub-controllers. One shows the
 * selected articles; the other adds additional articles. Both are built once in the constructor
 * from their factories and receive the same article provider and dialog update provider, so
 * changes made through one are visible through the other. UpdateContent refreshes both in turn.
 * Hint messages are read straight from the hint messages provider on each call.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionArticlesController : IConnectionArticlesController
    {
        public IConnectionArticlesSelectedArticlesControllerFactory ConnectionArticlesSelectedArticlesControllerFactory { get; }

        public IConnectionArticlesAddAdditionalArticlesControllerFactory ConnectionArticlesAddAdditionalArticlesControllerFactory { get; }

        public IDBAdapterForCables DbAdapterForCables { get; }
        private IConnectionArticlesSelectedArticlesController SelectedArticlesController { get; }
        private IConnectionArticlesAddAdditionalArticlesController AddAdditionalArticlesController { get; }
        public ISizerGlobalization Globalization { get; }
        public IHintMessagesProvider HintMessagesProvider { get; }

        /// <summary>
        /// The two factory arguments are not covered by the precondition checks and are used at the
        /// end of the constructor to build the sub-controllers.
        /// </summary>
        public ConnectionArticlesController(IConnectionArticlesSelectedArticlesControllerFactory connectionArticlesSelectedArticlesControllerFactory,
            IConnectionArticlesAddAdditionalArticlesControllerFactory connectionArticlesAddAdditionalArticlesControllerFactory,
            ICableArticlesProvider cableArticlesProvider, IHintMessagesProvider hintMessagesProvider,
            IDialogUpdateProvider dialogUpdateProvider, IDBAdapterForCables dbAdapterForCables,
            ISizerGlobalization globalization)
        {
            Precondition.IsNotNull(cableArticlesProvider, nameof(cableArticlesProvider));
            Precondition.IsNotNull(hintMessagesProvider, nameof(hintMessagesProvider));
            Precondition.IsNotNull(dialogUpdateProvider, nameof(dialogUpdateProvider));
            Precondition.IsNotNull(dbAdapterForCables, nameof(dbAdapterForCables));
            Precondition.IsNotNull(globalization, nameof(globalization));

            ConnectionArticlesSelectedArticlesControllerFactory = connectionArticlesSelectedArticlesControllerFactory;
            ConnectionArticlesAddAdditionalArticlesControllerFactory = connectionArticlesAddAdditionalArticlesControllerFactory;
            DbAdapterForCables = dbAdapterForCables;
            Globalization = globalization;
            HintMessagesProvider = hintMessagesProvider;

            // Passing the same provider instances to both factories is what links the two
            // sub-controllers. The getters below return these same objects for the controller's
            // whole lifetime.
            AddAdditionalArticlesController = ConnectionArticlesAddAdditionalArticlesControllerFactory.Create(cableArticlesProvider, dialogUpdateProvider);
            SelectedArticlesController = ConnectionArticlesSelectedArticlesControllerFactory.Create(cableArticlesProvider, dialogUpdateProvider);
        }

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        public IConnectionArticlesSelectedArticlesController GetSelectedArticlesController()
        {
            return SelectedArticlesController;
        }

        public IConnectionArticlesAddAdditionalArticlesController GetAdditionalArticlesController()
        {
            return AddAdditionalArticlesController;
        }

        /// <summary>
        /// The selected-articles controller refreshes first, then the additional-articles
        /// controller. In the shown implementations only the second does work, loading its
        /// catalogue on the first call.
        /// </summary>
        public void UpdateContent()
        {
            GetSelectedArticlesController().UpdateContent();
            GetAdditionalArticlesController().UpdateContent();
        }

        /// <summary>
        /// No caching here: each call asks the provider again, so the result reflects its current
        /// hint list.
        /// </summary>
        public IEnumerable<string> GetHintMessages()
        {
            return HintMessagesProvider.GetHintMessages();
        }
    }
}
