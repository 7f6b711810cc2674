// IWebTransactionNotification: the interface that WebPluginTransactionNotification implements and its callers use (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Transactions;
using Cyravex.Transaction;
using Microsoft.Extensions.DependencyInjection;
using CyravexComponentModelInterfaces = Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public interface IWebTransactionNotification
{
    void InitializeWithProvidedListeners();
    void Register( ITransactionNotificationListener listener );
    void Unregister( ITransactionNotificationListener listener );
    void Dispose();
}
