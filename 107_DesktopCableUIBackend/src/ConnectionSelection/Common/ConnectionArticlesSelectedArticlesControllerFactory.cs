/*
 * Creates selected-articles controllers from the per-dialog providers, with nothing stored in the
 * factory itself.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionArticlesSelectedArticlesControllerFactory : IConnectionArticlesSelectedArticlesControllerFactory
    {
        public IConnectionArticlesSelectedArticlesController Create(ICableArticlesProvider cableArticlesProvider,
            IDialogUpdateProvider dialogUpdateProvider)
        {
            return new ConnectionArticlesSelectedArticlesController(cableArticlesProvider, dialogUpdateProvider);
        }
    }
}
