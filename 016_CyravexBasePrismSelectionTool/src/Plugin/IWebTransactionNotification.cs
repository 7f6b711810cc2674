// IWebTransactionNotification: the interface that WebPluginTransactionNotification implements and its callers use (missing from the first commit).
using Cyravex.Plugin.Transactions;
using CyravexComponentModelInterfaces = Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public interface IWebTransactionNotification
{
    void InitializeWithProvidedListeners();
    void Register( ITransactionNotificationListener listener );
    void Unregister( ITransactionNotificationListener listener );
    void Dispose();
}
